/*
 * Wraps a chart axis so that callers can set its title, colour, label format, minimum range and
 * acceptance limits without touching the chart controls. Value axes show their title in a separate
 * label placed in a grid column beside the chart, while argument axes use the chart's own title.
 * The constructor links the acceptance limits to the axis strips and then calls Reset to apply the
 * defaults. Changing either the minimum range or an acceptance limit raises RangeChanged, so
 * listeners only need to watch one event.
 */
using System;
using System.Drawing;
using Renvaren.UICharts;
using Renvaren.UIElements;


namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    public sealed class XYAxis
    {
        private readonly UIAxis _uiAxis;
        private readonly bool _isPrimary;
        private readonly UILabel _uiName;
        private readonly UIGridPanel _uiGrid;

        private double _minimumRange;

        internal XYAxis(UIAxis uiAxis, UIGridPanel uiGrid, UILabel uilabel, bool isPrimary)
        {
            _uiAxis = uiAxis;
            _uiGrid = uiGrid;
            _isPrimary = isPrimary;
            _uiName = uilabel;

            // The limits must be created and subscribed before Reset runs, because Reset calls
            // AcceptanceLimit.Reset.
            AcceptanceLimit = new XYAxisAcceptanceLimit(_uiAxis.Strips);
            AcceptanceLimit.LimitChanged += AcceptanceLimitChangedHandler;

            Reset();
        }

        internal XYAxis(UIAxis uiAxis, UIGridPanel uiGrid) : this(uiAxis, uiGrid, null, false) { }

        public event EventHandler RangeChanged;


        #region Properties

        public string Name
        {
            get
            {
                return _uiAxis.IsArgumentAxis ? _uiAxis.Title : _uiName.Text;
            }
            set
            {
                // An empty name on a value axis also hides the side label's grid column.
                if (_uiAxis.IsArgumentAxis)
                {
                    _uiAxis.Title = value;
                }
                else
                {
                    _uiName.Text = value;
                    SetNameVisibility(Visible && !String.IsNullOrEmpty(value));
                }
            }
        }

        private static readonly Color AxisDefaultColor = Color.Black;
        public Color Color
        {
            get { return _uiAxis.Color; }
            set
            {
                // One colour covers the axis line, the labels, both tickmark colours and the side
                // label when there is one.
                _uiAxis.Color = value;
                _uiAxis.Labels.ForeColor = value;
                _uiAxis.Tickmarks.Color = value;
                _uiAxis.Tickmarks.MinorColor = value;
                if (_uiName != null)
                    _uiName.ForeColor = value;
            }
        }

        public double MinimumRange
        {
            get { return _minimumRange; }
            set
            {
                // Changes smaller than this threshold are ignored, so assigning the current value
                // raises no RangeChanged, and Reset's zero on a new axis stays silent.
                if (Math.Abs(value - _minimumRange) < 5e-323)
                    return;
                _minimumRange = value;
                OnRangeChanged();
            }
        }

        internal bool Visible
        {
            get
            {
                return _uiAxis.IsVisible;
            }
            set
            {
                // Showing the axis restores the near or far side from the constructor flag, and
                // hiding it sets Hidden.
                if (value)
                    _uiAxis.DisplayType = _isPrimary ? AxisDisplay.OnNearSide : AxisDisplay.OnFartherSide;
                else _uiAxis.DisplayType = AxisDisplay.Hidden;

                SetNameVisibility(value && !String.IsNullOrEmpty(Name));
            }
        }

        public String LabelsFormat
        {
            get { return _uiAxis.Labels.StringFormat; }
            set { _uiAxis.Labels.StringFormat = value; }
        }

        public XYAxisAcceptanceLimit AcceptanceLimit { get; private set; }

        #endregion


        #region Private methods
        private void Reset()
        {
            Name = string.Empty;
            Color = AxisDefaultColor;
            MinimumRange = 0;
            LabelsFormat = null;
            AcceptanceLimit.Reset();
        }

        private void SetNameVisibility(bool visible)
        {
            if (_uiAxis.IsArgumentAxis)
                return;

            // The primary axis name uses column 0 and the secondary uses column 2. The width is
            // the measured text width plus 6, so a name measuring 40 gives 46.
            var iColumn = _isPrimary ? 0 : 2;
            _uiGrid.Columns[iColumn].Visible = visible;
            if (visible)
                _uiGrid.Columns[iColumn].Value = (_uiName.MeasureString(_uiName.Text).Width + 6);
            // The layout is refreshed when the label is shown and when it is hidden, so the grid
            // always reflows.
            _uiGrid.UpdateLayout();
        }

        private void OnRangeChanged()
        {
            // The handler is copied to a local so that a subscriber removed between the check and
            // the call cannot cause a null invocation.
            var handler = RangeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void AcceptanceLimitChangedHandler(object sender, EventArgs e)
        {
            OnRangeChanged();
        }
        #endregion
    }
}
