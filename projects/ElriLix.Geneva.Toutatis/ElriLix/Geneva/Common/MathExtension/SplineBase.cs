/*
 * Evaluates one compact kernel, chosen by BaseType, stretched by W_Coef and shifted by X_Offset.
 * GetY maps X to S = (X − X_Offset)/W_Coef and returns the kernel at S. Setting BaseType fixes the
 * half-width in S, and Xmin and Xmax scale it back to X, so the kernel is 0 outside [Xmin, Xmax].
 * iX_Expense turns that interval into integer bounds, and PointsToWCoef and WCoefToPoints convert
 * between a width in points and W_Coef.
 */
using System;
using Microsoft.VisualBasic;

namespace ElriLix.Geneva.Common.MathExtension {
	public class SplineBase {
		public enum BaseTypes {
			Tgtes_3, BSpline_1, BSpline_2, BSpline_3, Gauss_1, Gauss_3
		}

		#region > Local Variables
		private double Sqrt_Pi;
		private BaseTypes _BaseType;
		private double _Mother_Xmin;
		private double _Mother_Xmax;
		private double _W_Coef;
		#endregion

		#region > Public Member Variables
		public double X_Offset;
		#endregion

		#region > Local Functions
		private double Gauss(double X) {
			return Math.Exp(-Math.Pow(X, 2));
		}
		#endregion

		#region > Public Property Functions
		public BaseTypes BaseType {
			get { return _BaseType; }
			// Each type's half-width in S is stored here, so Xmin, Xmax and the Gaussian cut-offs
			// follow any change of type.
			set {
				_BaseType = value;
				double MXmax = 0.0;

				switch(value) {
				case BaseTypes.Tgtes_3:
					MXmax = 2;
					break;
				case BaseTypes.BSpline_1:
					MXmax = 1;
					break;
				case BaseTypes.BSpline_2:
					MXmax = 1.5;
					break;
				case BaseTypes.BSpline_3:
					MXmax = 2;
					break;
				case BaseTypes.Gauss_1:
					MXmax = 4;
					break;
				case BaseTypes.Gauss_3:
					MXmax = 5;
					break;
				}
				_Mother_Xmin = -MXmax;
				_Mother_Xmax = MXmax;
			}
		}
		public double Mother_Xmin {
			get { return _Mother_Xmin; }
		}
		public double Mother_Xmax {
			get { return _Mother_Xmax; }
		}
		public double W_Coef {
			get { return _W_Coef; }
			// Clamped to at least 0.5. W_Coef_Unsafe stores its value as given, so 0 or negative
			// widths can reach the indexer.
			set { _W_Coef = Math.Max(value, 0.5); }
		}
		public double W_Coef_Unsafe {
			get { return _W_Coef; }
			set { _W_Coef = value; }
		}
		public double Xmin {
			get { return (_W_Coef * _Mother_Xmin + X_Offset); }
		}
		public double Xmax {
			get { return (_W_Coef * _Mother_Xmax + X_Offset); }
		}

		[System.Runtime.CompilerServices.IndexerName("Y")]
		private double this[double X] {
			get {
				// A zero width would divide by zero, so the kernel reads 0 everywhere.
				if(_W_Coef == 0) { return 0; }

				double S = (X - X_Offset) / _W_Coef;
				double Val = default(double);

				switch(_BaseType) {
				// Piecewise cubic that equals 1 at S = 0 and 0 at S = ±1 and ±2.
				case BaseTypes.Tgtes_3:
					if(S <= -2) {
						return 0;
					}
					if(S <= -1) {
						return (1 + S) * Math.Pow(S + 2, 2) / 2;
					}
					if(S <= 0) {
						return (1 + S) * (2 - 2 * S - 3 * Math.Pow(S, 2)) / 2;
					}
					if(S <= 1) {
						return (2 - 5 * Math.Pow(S, 2) + 3 * Math.Pow(S, 3)) / 2;
					}
					if(S <= 2) {
						return (1 - S) * Math.Pow(S - 2, 2) / 2;
					}
					if(S > 2) {
						return 0;
					}
					break;
				// Triangle peaking at 1 when S = 0 and reaching 0 at S = ±1.
				case BaseTypes.BSpline_1:
					if(S <= -1) {
						return 0;
					}
					if(S <= 0) {
						return S + 1;
					}
					if(S <= 1) {
						return -S + 1;
					}
					if(S > 1) {
						return 0;
					}
					break;
				// Piecewise quadratic peaking at 0.75 when S = 0.
				case BaseTypes.BSpline_2:
					if(S <= -1.5) {
						return 0;
					}
					if(S <= -0.5) {
						return 0.5 * Math.Pow((S + 1.5), 2);
					}
					if(S <= 0.5) {
						return -Math.Pow(S, 2) + 0.75;
					}
					if(S <= 1.5) {
						return 0.5 * Math.Pow((S - 1.5), 2);
					}
					if(S > 1.5) {
						return 0;
					}
					break;
				// Piecewise cubic giving 2/3 at S = 0 and 1/6 at S = ±1.
				case BaseTypes.BSpline_3:
					if(S <= -2) {
						return 0;
					}
					if(S <= -1) {
						return Math.Pow(S, 3) / 6 + Math.Pow(S, 2) + 2 * S + 4.0 / 3.0;
					}
					if(S <= 0) {
						return -Math.Pow(S, 3) / 2 - Math.Pow(S, 2) + 2.0 / 3.0;
					}
					if(S <= 1) {
						return Math.Pow(S, 3) / 2 - Math.Pow(S, 2) + 2.0 / 3.0;
					}
					if(S <= 2) {
						return -Math.Pow(S, 3) / 6 + Math.Pow(S, 2) - 2 * S + 4.0 / 3.0;
					}
					if(S > 2) {
						return 0;
					}
					break;
				// Gaussian exp(−S²)/√π with unit area, cut to the interval (−4, 4].
				case BaseTypes.Gauss_1:
					if(S <= Mother_Xmin) {
						return 0;
					}
					if(S > Mother_Xmax) {
						return 0;
					}
					return (Gauss(S) / Sqrt_Pi);

				// A centre Gaussian of width 1.1 plus two side Gaussians at ±1.1 weighted −0.13, a
				// small constant, and an overall scale, cut to the interval (−5, 5].
				case BaseTypes.Gauss_3:
					if(S <= Mother_Xmin) {
						return 0;
					}
					if(S > Mother_Xmax) {
						return 0;
					}

					double Alpha;
					double Gamma = 1.1;
					double h;
					double Beta;
					double Final;

					h = Gamma;
					Alpha = -0.13;
					Beta = 4.45E-07;
					Final = 0.6931063641026353;

					double g;
					double a = Alpha * Gauss((S + Gamma) / h);
					double b = Alpha * Gauss((S - Gamma) / h);

					g = Gauss(S / h);

					double res = Final * (a + g + b + Beta);

					return res;
				}
				// Reached in a spline case only when S is NaN, since every comparison then fails;
				// the result is 0.
				return Val;
			}
		}
		#endregion

		#region >> Constructors
		/// <summary>Value of the base function at X.</summary>
		public double GetY(double X) {
			return this[X];
		}

		/// <summary>
		/// Sqrt_Pi and the width are set before BaseType, whose setter fills in the support bounds.
		/// </summary>
		public SplineBase(BaseTypes BType) {
			Sqrt_Pi = Math.Sqrt(Math.PI);
			_W_Coef = 1.0;
			X_Offset = 0.0;
			this.BaseType = BType;
		}
		#endregion

		#region > Public Functions
		public void Dispose() {
		}
		/// <summary>
		/// Gives the smallest integer ≥ Xmin and the largest integer ≤ Xmax, with Conversion.Int as
		/// floor. Example: Xmin −2.5 and Xmax 2.5 give −3 and 3 and are adjusted to −2 and 2.
		/// Integer bounds stay as they are.
		/// </summary>
		public void iX_Expense(ref int iXmin, ref int iXmax) {
			iXmin = (int)Math.Round(Conversion.Int(this.Xmin));

			if(iXmin < this.Xmin) {
				iXmin = iXmin + 1;
			}

			iXmax = (int)Math.Round(Conversion.Int(this.Xmax) + 1);

			if(iXmax > this.Xmax) {
				iXmax = iXmax - 1;
			}
		}

		/// <summary>
		/// Returns the width whose support, 2·Mother_Xmax·W, spans nbPoints, with the same 0.5
		/// floor as W_Coef. It does not set W_Coef. Example: BSpline_3 with 8 points gives 8/4 = 2.
		/// </summary>
		public double PointsToWCoef(double nbPoints) {
			double range = 2 * this.Mother_Xmax;
			double wCoef = nbPoints / range;
			if(wCoef < 0.5) {
				wCoef = 0.5;
			}

			return wCoef;
		}

		/// <summary>
		/// Inverse of PointsToWCoef, without the floor.
		/// </summary>
		public double WCoefToPoints(double wCoef) {
			double range = 2 * this.Mother_Xmax;
			return wCoef * range;
		}
		#endregion
	}
}
