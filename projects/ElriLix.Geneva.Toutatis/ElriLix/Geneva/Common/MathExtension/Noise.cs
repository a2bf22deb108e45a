/*
 * Produces roughly normal random numbers by summing BuilderCount uniform VBMath.Rnd draws,
 * centring the sum, scaling it by Div, then applying Mean and StdDev. The generator is seeded from
 * the clock once per process, and that seed is shared by every instance.
 */
using System;
using Microsoft.VisualBasic;

namespace ElriLix.Geneva.Common.MathExtension {
	public class Noise {
		private int _BuilderCount;
		private float _Mean;
		private float _StdDev;
		private static bool _Seeded;

		#region > Local Functions
		private float Div {
			get { return (float)(0.3 * Math.Sqrt(_BuilderCount)); }
		}
		private float GetNorm() {
			if(!_Seeded) {
				VBMath.Randomize();
				_Seeded = true;
			}

			float X = 0;

			for(int i = 1 ; i <= _BuilderCount ; ++i) {
				X += VBMath.Rnd();
			}

			// The sum lies in [0, BuilderCount), so the result stays within ±BuilderCount/(2·Div).
			// A BuilderCount of 0 gives 0/0, which is NaN.
			return (float)((X - _BuilderCount / 2.0) / Div);
		}
		#endregion

		#region > Public Readonly Properties
		public int BuilderCount {
			get { return _BuilderCount; }
			set { _BuilderCount = value; }
		}
		public float Mean {
			get { return _Mean; }
			set { _Mean = value; }
		}
		public float StdDev {
			get { return _StdDev; }
			set { _StdDev = value; }
		}
		public float MinValue {
			// This is the value when every draw is 0. With the defaults (6 draws, Div ≈ 0.735) the
			// range is about ±4.08 around Mean.
			get { return (Mean - StdDev * _BuilderCount / (2 * Div)); }
		}
		public float MaxValue {
			get { return (Mean + StdDev * _BuilderCount / (2 * Div)); }
		}
		public float Value {
			get { return (Mean + StdDev * GetNorm()); }
		}
		#endregion

		#region > Constructors
		public Noise() {
			BuilderCount = 6;
			Mean = 0;
			StdDev = 1;
		}
		public Noise(int BuilderCount, float Mean, float StdDev) {
			this.BuilderCount = BuilderCount;
			this.Mean = Mean;
			this.StdDev = StdDev;
		}
		#endregion
	}
}
