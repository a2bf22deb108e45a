namespace Renvaren.Controls.CompactChart {
	using System;


	public class SeriesLabels : Series {
		private int _count;
		private string[] _labels;

		// creator
		/// <summary>
		/// Empty constructor.
		/// </summary>
		public SeriesLabels() {
			_labels = new string[0];
			_count = 0;
			base.DisplayType = SeriesDisplay.Independent;
		}

		/// <summary>
		/// Make a new class from defined labels with specified color and name.
		/// </summary>
		/// <param name="color">Color that defined series.</param>
		/// <param name="name">Name that defined series.</param>
		/// <param name="labels">Inicialization strings.</param>
		public SeriesLabels(System.Drawing.Color color, string name, string[] labels) : base(color, name) {
			_labels = labels;
			_count = labels.Length;
			base.DisplayType = SeriesDisplay.Independent;
		}

		/// <summary>
		/// Make a new class with specivied lenght and specivied with color and name.
		/// </summary>
		/// <param name="color">Color that defined series.</param>
		/// <param name="name">Name that defined series.</param>
		/// <param name="count">Lenght of a labels array.</param>
		public SeriesLabels(System.Drawing.Color color, string name, int count) :base(color, name) {
			_labels = new string[count];
			_count = count;
			base.DisplayType = SeriesDisplay.Independent;
		}

		/// <summary>
		/// Get or set array of labels.
		/// </summary>
		public string[] Labels {
			get { return _labels; }
			set {
				_labels = value;
				_count = value.Length;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Get or set.
		/// </summary>
		/// <remarks>
		/// Series or labels are allways independent (allways displayed in a categorial axis or category axis).
		/// Therefore property DisplayType is inaccessible.
		/// </remarks>
		public SeriesDisplay DisplayType {
			get { return base.DisplayType; }
			set { base.DisplayType = value; }
		}

		private bool ShouldSerializeDisplayType() {
			return false;
		}

		/// <summary>
		/// Count of labels.
		/// </summary>
		public override int Count {
			get { return _count; }
		}

		/// <summary>
		/// Get or set label at specivied index.
		/// </summary>
		public override object this[int index] {
			get { return _labels[index]; }
			set {
				string newValue = Convert.ToString(value);
				if(_labels[index] != newValue) {
					_labels[index] = newValue;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Took text from corresponding label, if index doesn't exist. Returns empty string.
		/// </summary>
		/// <param name="index">Index of text.</param>
		/// <returns>Returns text at index in Labels array, if index doesn't exist,  returns empty string.</returns>
		public override string GetText(int index) 
		{
			string text;
			try {
				text = _labels[index];
			} catch (IndexOutOfRangeException) {
				text = "";
			}
			return text ?? "";
		}


		/// <summary>
		/// Always return correctly computed value.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override double GetValue(int index) {
			return index + 1;
		}

	}
}
