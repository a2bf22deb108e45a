/*
 * Keeps a growing list of (X, Y) points and fits a straight line Y = A0 + A1·X to them. AddPoint
 * stores points in a two-column array (column 0 X, column 1 Y) with one row per point, and the
 * statistics properties rescan that array on every read. Fit must be called after the points are
 * added. It sets A0, A1 and StdFit, which GetLineX and GetLineY then use. A later AddPoint does
 * not refit.
 */
using System;
using Microsoft.VisualBasic;

namespace ElriLix.Geneva.Common.MathExtension {
	public class MeanLine {
		private const int XCol = 0;
		private const int YCol = 1;
		private const int ColBnd = 1;
		private const double MaxDouble = 1.7E+300;

		#region > Local member variables
		private double[,] _Array;
		private double _A0;
		private double _A1;
		private double _StdFit;
		#endregion

		#region > Public Readonly Properties
		/// <summary>
		/// Point count minus one, so -1 when the list is empty; the statistics test for that first.
		/// </summary>
		public int LineBound {
			get { return _Array.GetUpperBound(0); }
		}
		public int ColBound {
			get { return _Array.GetUpperBound(1); }
		}

		[System.Runtime.CompilerServices.IndexerName("PointX")]
		private double this[int Idx] {
			get {
				if(Idx > LineBound) {
					return 0;
				}
				return _Array[Idx, XCol];
			}
		}
		/// <summary>
		/// An index past the last point returns 0 instead of throwing.
		/// </summary>
		private double PointY(int Idx) {
			if(Idx > LineBound) {
				return 0;
			}
			return _Array[Idx, YCol];
		}
		public double MeanX {
			get {
				double X = 0;

				if(LineBound < 0) {
					return 0;
				}

				for(int i = 0 ; i <= LineBound ; ++i) {
					X += _Array[i, XCol];
				}
				return X / (LineBound + 1);
			}
		}
		public double MeanY {
			get {
				double Y = 0;

				if(LineBound < 0) {
					return 0;
				}

				for(int i = 0 ; i <= LineBound ; ++i) {
					Y += _Array[i, 1];
				}
				return Y / (LineBound + 1);
			}
		}
		public double A0 {
			get { return _A0; }
		}
		public double A1 {
			get { return _A1; }
		}
		public double StdFit {
			get { return _StdFit; }
		}
		/// <summary>
		/// Like Xmax, Ymin and Ymax, the scan starts from ±MaxDouble so the first point replaces
		/// it, and an empty list returns 0.
		/// </summary>
		public double Xmin {
			get {
				double XVal = MaxDouble;

				if(LineBound < 0) { return 0; }

				for(int i = 0 ; i <= LineBound ; ++i) {
					XVal = Math.Min(XVal, _Array[i, XCol]);
				}
				return XVal;
			}
		}
		public double Xmax {
			get {
				double XVal = -MaxDouble;

				if(LineBound < 0) { return 0; }

				for(int i = 0 ; i <= LineBound ; ++i) {
					XVal = Math.Max(XVal, _Array[i, XCol]);
				}
				return XVal;
			}
		}
		public double Ymin {
			get {
				double YVal = MaxDouble;

				if(LineBound < 0) { return 0; }

				for(int i = 0 ; i <= LineBound ; ++i) {
					YVal = Math.Min(YVal, _Array[i, YCol]);
				}
				return YVal;
			}
		}
		public double Ymax {
			get {
				double YVal = -MaxDouble;

				if(LineBound < 0) { return 0; }

				for(int i = 0 ; i <= LineBound ; ++i) {
					YVal = Math.Max(YVal, _Array[i, YCol]);
				}
				return YVal;
			}
		}

		private double LineX(double Y) {
			// A flat line has no inverse, so 0 is returned.
			if(_A1 == 0) {
				return 0;
			}
			return (Y - _A0) / _A1;
		}
		private double LineY(double X) {
			return _A0 + _A1 * X;
		}
		#endregion

		#region > Constructors
		public MeanLine() {
			_Array = new double[0, ColBnd + 1];

			this.Clear();
		}
		#endregion

		#region > Public Functions
		public void Dispose() {
		}
		public void Clear() {
			_Array = new double[0, ColBnd + 1];
		}
		/// <summary>
		/// The array grows by one row per call. Old rows are copied to a scratch array, the array
		/// is reallocated one row larger, the rows are copied back, and the new point goes in the
		/// new last row. Each call costs time linear in the point count.
		/// </summary>
		public void AddPoint(double X, double Y) {
			double[,] ArrTmp = new double[LineBound + 1, 2];

			for(int i = 0 ; i <= LineBound ; ++i) {
				ArrTmp[i, XCol] = _Array[i, XCol];
				ArrTmp[i, YCol] = _Array[i, YCol];
			}
			_Array = new double[LineBound + 1 + 1, 2];
			for(int i = 0 ; i <= LineBound - 1 ; ++i) {
				_Array[i, XCol] = ArrTmp[i, XCol];
				_Array[i, YCol] = ArrTmp[i, YCol];
			}
			_Array[LineBound, XCol] = X;
			_Array[LineBound, YCol] = Y;
		}
		/// <summary>
		/// The slope is the sum of sign(dx)·dy over the sum of |dx|, with dx and dy taken from the
		/// means, and the line passes through the mean point. Example: (0,0) and (2,2) give means
		/// (1,1), Numer 2, Denom 2, A1 1, A0 0, StdFit 0.
		/// </summary>
		public bool Fit() {
			_A0 = 0;
			_A1 = 0;
			_StdFit = 0;

			// At least two points are needed; on false A0, A1 and StdFit stay 0.
			if(LineBound < 1) { return false; }

			double XX;
			double YY;
			double X;
			double Y;
			double SummX = 0;
			double SummY = 0;

			for(int i = 0 ; i <= LineBound ; ++i) {
				SummX += _Array[i, 0];
				SummY += _Array[i, 1];
			}
			SummX = SummX / (LineBound + 1);
			SummY = SummY / (LineBound + 1);
			double Numer = 0;
			double Denom = 0;
			for(int i = 0 ; i <= LineBound ; ++i) {
				XX = _Array[i, 0] - SummX;
				YY = _Array[i, 1] - SummY;
				double tmpV;
				// A point exactly at the mean X counts on the positive side.
				if(XX >= 0) {
					tmpV = 1;
				}
				else {
					tmpV = -1;
				}
				Numer = Numer + tmpV * YY;
				Denom = Denom + Math.Abs(XX);
			}
			// When every X is equal, every dx is zero and no slope exists.
			if(Denom == 0) { return false; }
			_A1 = Numer / Denom;
			_A0 = SummY - _A1 * SummX;
			Numer = 0;
			for(int i = 0 ; i <= LineBound ; ++i) {
				X = _Array[i, XCol];
				Y = _Array[i, YCol];
				YY = _A0 + X * _A1;
				Numer = Numer + Math.Pow((Y - YY), 2);
			}
			// Root mean square of the vertical residuals, divided by the point count rather than
			// the count minus one.
			_StdFit = Math.Pow((Numer / (LineBound + 1)), 0.5);
			return true;
		}
		public double GetPointY(int Idx) {
			return this.PointY(Idx);
		}
		public double GetLineX(double Y) {
			return this.LineX(Y);
		}
		public double GetLineY(double X) {
			return this.LineY(X);
		}
		#endregion
	}
}
