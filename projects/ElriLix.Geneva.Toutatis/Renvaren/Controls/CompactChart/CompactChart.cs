/*
 * Shows one of six chart kinds, chosen by ChartType, in a WinForms control that paints through an
 * off-screen bitmap. The bitmap is redrawn only after Valid is set to false. Property setters,
 * chart PropertyChanged events, gradient edits and data-source changes all set Valid to false,
 * which marks the bitmap stale and calls Invalidate. OnPaint then fills the background, lets the
 * current chart draw its legend and shrink the area, applies Margin and draws the chart. A mouse
 * press records the series under the pointer and shows a tooltip, and ChartClick fires on release
 * over the same series. Data binding goes through a CurrencyManager whose items and property
 * descriptors are exposed to the charts by internal members.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.CompactChart
{
	/// <summary>
	/// Represents the chart that draws its values using the most suitable visualization for the current <see cref="ChartType">ChartType</see>.
	/// </summary>
	public class  CompactChart : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CompactChart">CompactChart</see> class.
		/// </summary>
		public CompactChart()
		{
			this._Series = new SeriesCollection(this);
			this._SeriesClick = null;
			
			// Each chart kind is created once and kept for the life of the control; switching
			// ChartType only changes which instance is current.
			this._PieChart = new PieChart(this);
			this._BarChart = new BarChart(this);
			this._LineChart = new LineChart(this);
			this._DoughnutChart = new DoughnutChart(this);
			this._AreaChart = new AreaChart(this);
			this._CandleStickChart = new CandleStickChart(this);
			
			_Margin = new MarginPadding();
			_LegendMargin = new MarginPadding(0);
			
			// set default for custom charts
			this._ChartType = ChartType.Pie;
			// Has to match _ChartType, because the ChartType setter acts only when the value
			// changes.
			this.CurrentChart = this._PieChart;

			// set up all the charts
			InitializeComponent();

			// Every chart reports its own property changes here, so editing a chart that is not
			// current also forces a redraw.
			_PieChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_BarChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_LineChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_DoughnutChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_AreaChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_CandleStickChart.PropertyChanged += new EventHandler(OnPropertyChange);
			_gradientBackColor = new GradientColor();
			// Edits to the gradient object invalidate the control; the GradientBackColor setter
			// moves this subscription when the object is replaced.
			_gradientBackColor.PropertyChanged += new EventHandler(m_gradientBackColor_PropertyChanged);
		}

		/// <summary>
		/// Shared handler for all invalidating changes; it marks the back buffer stale and requests
		/// a repaint.
		/// </summary>
		private void OnPropertyChange(object sender, EventArgs e)
		{
			this.Valid = false;
		}

		#region IDisposable Members


		protected override void Dispose( bool disposing )
		{			
			if( disposing && components != null )
			{
				components.Dispose();
			}
			// The back buffer is released only on explicit disposal, while Utility.Dispose runs on
			// every call.
			if( disposing )
				ClearBackBuffer();
			Utility.Dispose();
			base.Dispose( disposing );
		}
		#endregion


		#region context menu
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion

		#region events

		#region ChartClick event

		/// <summary>
		/// Occurs when a pointerdevice( mouse) is clicked while inside the
		/// <see cref="CompactChart"/> visualization region.
		/// </summary>
		public event ChartClickEventHandler ChartClick;

		#endregion

		#region TooltipPopup

		/// <summary>
		/// Occurs when the chart is about to show a tooltip while pointing at a certain value.
		/// </summary>
		public event TooltipPopupEventHandler TooltipPopup;

		/// <summary>
		/// Handlers may change the text and location or cancel the popup; ShowTooltip reads all
		/// three after this returns.
		/// </summary>
		protected virtual void OnTooltipPopup(TooltipPopupEventArgs e)
		{
			if (TooltipPopup != null)
				TooltipPopup(this, e);
		}
				

		#endregion

		/// <summary>
		/// Created on first use and added as a child control, so its Parent is this chart.
		/// </summary>
		private ToolTip _tooltip = null;

		private void ShowTooltip(Point position, string text)
		{
			// Null or empty text shows nothing and raises no TooltipPopup.
			if (text == null || text.Length == 0)
				return;
			if (_tooltip == null)
			{
				_tooltip = new ToolTip();
				Controls.Add(_tooltip);
			}
			TooltipPopupEventArgs e = new TooltipPopupEventArgs(text, position);
			OnTooltipPopup(e);
			if (e.Cancel)
				return;
			_tooltip.Text = e.Text;
			_tooltip.Show(e.Location);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// The series under the press is kept so that OnMouseUp can require the release to hit
			// the same series.
			_SeriesClick = CurrentChart.GetClickSeries(e.X, e.Y);
			string tooltip = CurrentChart.GetDisplayText(e.X, e.Y);
			ShowTooltip(new Point(e.X, e.Y), tooltip);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (_tooltip != null)
				_tooltip.Hide();
			Series clickedSeries = CurrentChart.GetClickSeries(e.X, e.Y);
			if (clickedSeries != null && _SeriesClick == clickedSeries)
				OnChartClick(new ChartClickEventArgs(_SeriesClick, CurrentChart.GetClickIndex(e.X, e.Y)));
			base.OnMouseUp(e);
		}

		protected virtual void OnChartClick(ChartClickEventArgs e)
		{
			if (ChartClick != null)
				ChartClick(this, e);
		}

		#endregion


		#region Chart drawing
		/// <summary>
		/// Left empty because OnPaint copies a full-size bitmap over the client area.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// The buffer is null at first and after every resize, and is rebuilt here at the
			// current size.
			if (this._BackBufferGraphics == null)
				CreateBackBuffer();

			if (!this._BackBufferValid)
			{
				// The background image, stretched to the client area, wins over a drawable
				// gradient, which wins over BackColor.
				Rectangle rectFill = this.ClientRectangle;
				if (this.BackgroundImage != null)
				{
					_BackBufferGraphics.DrawImage(
						m_bmpBackground,
						rectFill,
						new Rectangle(0, 0, m_bmpBackground.Width, m_bmpBackground.Height),
						GraphicsUnit.Pixel);
				}
				else if (_gradientBackColor.CanDraw())
				{
					GradientFill.Fill(_BackBufferGraphics, rectFill, _gradientBackColor);
				}
				else
				{
					_BackBufferGraphics.FillRectangle(
						Utility.GetBrush(this.BackColor),
						rectFill);
				}

				if (ShowLegend)
					rectFill = CurrentChart.DrawLegend(_BackBufferGraphics, _Series, rectFill, _LegendMargin);

				rectFill.Offset(_Margin.Left, _Margin.Top);
				rectFill.Width -= _Margin.Left + _Margin.Right;
				rectFill.Height -= _Margin.Top + _Margin.Bottom;
				
				// bail out when the margins are so huge that no window is left
				if (rectFill.Width < 2 || rectFill.Height < 2)
					return;
				this.CurrentChart.DrawChart(this._BackBufferGraphics, this._Series, rectFill);
				// The buffer is marked valid only after the chart has been drawn into it.
				this._BackBufferValid = true;
			}

			e.Graphics.DrawImage(this._BackBufferImage, 0, 0);
		}

		/// <summary>
		/// Assigning true is ignored; only false has an effect, marking the buffer stale and
		/// calling Invalidate.
		/// </summary>
		protected internal bool Valid
		{
			get { return _BackBufferValid; }
			set
			{
				if (!value)
				{
					_BackBufferValid = false;
					Invalidate();
				}
			}
		}

		private void CreateBackBuffer()
		{
			// The bitmap matches the control size, and a new buffer always starts stale so it is
			// drawn before its first copy.
			_BackBufferImage = new Bitmap(this.Width, this.Height);
			_BackBufferGraphics = Graphics.FromImage(_BackBufferImage);
			_BackBufferValid = false;
		}

		private void ClearBackBuffer()
		{
			if (this._BackBufferGraphics != null)
			{
				_BackBufferGraphics.Dispose();
				_BackBufferGraphics = null;
			}
			if (this._BackBufferImage != null)
			{
				_BackBufferImage.Dispose();
				_BackBufferImage = null;
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			// Dropping the buffer makes the next paint create one at the new size.
			ClearBackBuffer();
			base.OnResize(e);
		}

		private Image _BackBufferImage;
		private Graphics _BackBufferGraphics;
		private bool _BackBufferValid;
		#endregion

		/// <summary>
		/// Gets the <see cref="DoughnutChart">DoughnutChart</see> instance associated with this
		/// <see cref="CompactChart"/>.
		/// </summary>
		public DoughnutChart DoughnutChart { get { return this._DoughnutChart; } }
		/// <summary>
		/// Gets the <see cref="PieChart">PieChart</see> instance associated with this
		/// <see cref="CompactChart"/>.
		/// </summary>
		public PieChart PieChart { get { return this._PieChart; } }
		/// <summary>
		/// Gets the <see cref="BarChart">BarChart</see> instance associated with this
		/// <see cref="CompactChart"/>.
		/// </summary>
		public BarChart BarChart { get { return this._BarChart; } }
		/// <summary>
		/// Gets the <see cref="LineChart">LineChart</see> instance associated with this
		/// <see cref="CompactChart"/>.
		/// </summary>
		public LineChart LineChart { get { return this._LineChart; } }
		/// <summary>
		/// Gets the <see cref="AreaChart">AreaChart</see> instance associated with this
		/// <see cref="CompactChart"/>.
		/// </summary>
		public AreaChart AreaChart { get { return this._AreaChart; } }		
		/// <summary>
		/// Gets the <see cref="CandleStickChart">CandleStickChart</see> instance associated with this <see cref="CompactChart"/>.
		/// </summary>
		public CandleStickChart CandleStickChart { get { return this._CandleStickChart; } }

		#region ChartType
		/// <summary>
		/// Gets or sets the type of the chart.
		/// </summary>
		public ChartType ChartType
		{
			get
			{
				return this._ChartType;
			}
			set
			{

				if (_ChartType != value)
				{
					// A value missing from the switch is stored but leaves CurrentChart unchanged,
					// while still requesting a redraw.
					_ChartType = value;

					switch (_ChartType)
					{
						case ChartType.Pie:
							this.CurrentChart = this._PieChart;
							break;

						case ChartType.Doughnut:
							this.CurrentChart = this._DoughnutChart;
							break;

						case ChartType.Bar:
							this.CurrentChart = this._BarChart;
							break;

						case ChartType.Line:
							this.CurrentChart = this._LineChart;
							break;

						case ChartType.Area:
							this.CurrentChart = this._AreaChart;
							break;
						case ChartType.CandleStick:
							this.CurrentChart = this._CandleStickChart;
							break;

					}
					this.OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region ChartAreaClip
		/// <summary>
		/// Gets or sets a value indicating whether the paint area of the chart is clipped.
		/// </summary>
		public bool ChartAreaClip
		{
			get
			{
				return this._ChartAreaClip;
			}
			set
			{
				if (this._ChartAreaClip != value)
				{
					this._ChartAreaClip = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region BackColor
		/// <summary>
		/// Gets or sets the background color for the chart.
		/// </summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				// Nothing is redrawn when the same color is assigned again.
				if (!base.BackColor.Equals(value))
				{
					base.BackColor = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region GradientBackColor
		private void m_gradientBackColor_PropertyChanged(object sender, EventArgs e)
		{
			this.Valid = false;
		}
		private GradientColor _gradientBackColor;
		/// <summary>
		/// Represents the gradient background color for the <see cref="Renvaren.Controls.CompactChart.CompactChart"/>.
		/// </summary>
		public GradientColor GradientBackColor
		{
			get { return _gradientBackColor; }
			set
			{
				// The subscription moves from the old object to the new one, so only edits to the
				// current gradient trigger redraws.
				if (!object.ReferenceEquals(_gradientBackColor, value))
				{
					this._gradientBackColor.PropertyChanged -= new EventHandler(m_gradientBackColor_PropertyChanged);
					this._gradientBackColor = value;
					this._gradientBackColor.PropertyChanged += new EventHandler(m_gradientBackColor_PropertyChanged);
					this.Valid = false;
				}
			}
		}
		protected virtual bool ShouldSerializeGradientBackColor()
		{
			// The gradient is serialized when any of its start color, end color or fill direction
			// differs from Transparent, Transparent and Vertical.
			return !_gradientBackColor.StartColor.Equals(Color.Transparent) ||
				!_gradientBackColor.EndColor.Equals(Color.Transparent) ||
				!_gradientBackColor.FillDirection.Equals(FillDirection.Vertical);
		}
		/// <summary>
		/// Resets the <see cref="GradientBackColor">GradientBackColor</see> to its default value.
		/// </summary>
		public virtual void ResetGradientBackColor()
		{
			GradientBackColor = new GradientColor();
		}
		#endregion
		#region ShowLegend
		/// <summary>
		/// Gets or sets a value indicating whether the chart legend should be shown.
		/// </summary>
		public bool ShowLegend
		{
			get { return _showLegend; }
			set
			{
				if (!_showLegend.Equals(value))
				{
					_showLegend = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region LegendAlign
		private LegendAlignment _legendAlign = LegendAlignment.Default;
		/// <summary>
		/// Specifies the placement of the chart legend.
		/// </summary>
		public LegendAlignment LegendAlign
		{
			get { return _legendAlign; }
			set
			{
				if (!_legendAlign.Equals(value))
				{
					_legendAlign = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		protected virtual bool ShouldSerializeLegendAlign()
		{
			return _legendAlign != LegendAlignment.Default;
		}
		#endregion
		#region LegendColumns
		/// <summary>
		/// Gets or sets the value indicating number of columns the legend will be shown in.
		/// </summary>
		public int LegendColumns
		{
			get { return _legendColumns; }
			set
			{
				if (!_legendColumns.Equals(value))
				{
					// 0 = auto layout
					if (value < 0)
						value = 0;
					_legendColumns = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}
		#endregion
		#region Series
		/// <summary>
		/// Represents the collection of data <see cref="Series">Series</see> the
		/// <see cref="CompactChart"/> control represents.
		/// </summary>
		public SeriesCollection Series { get { return _Series; } }
		#endregion

		#region Margin

		/// <summary>
		/// Gets or sets the <see cref="MarginPadding">MarginPadding</see> of the control.
		/// </summary>
		public MarginPadding Margin
		{
			get { return _Margin; }
			set
			{
				// Margin and LegendMargin redraw only when the new value compares unequal with the
				// current one.
				if (_Margin != value)
				{
					_Margin = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="MarginPadding">MarginPadding</see> of the legend.
		/// </summary>
		public MarginPadding LegendMargin
		{
			get { return _LegendMargin; }
			set
			{
				if (_LegendMargin != value)
				{
					_LegendMargin = value;
					OnPropertyChange(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The defaults these checks compare against differ: Margin uses MarginPadding.Default,
		/// while LegendMargin uses MarginPadding.Empty.
		/// </summary>
		public bool ShouldSerializeMargin()
		{
			return _Margin != MarginPadding.Default;
		}
		public bool ShouldSerializeLegendMargin()
		{
			return _LegendMargin != MarginPadding.Empty;
		}
		#endregion


		public Bitmap BackgroundImage
		{
			get { return m_bmpBackground; }
			set
			{
				// There is no change test, so every assignment, including the same bitmap,
				// redraws; OnPaint draws this image in place of the gradient and BackColor.
				m_bmpBackground = value;
				this.OnPropertyChange(this, EventArgs.Empty);
			}
		}

		protected override void ScaleControl(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// Both margins are scaled by the same factor as the control, and each chart kind gets
			// its Scale call before the base scaling runs.
			this.Margin *= new SizeF(factor.Width, factor.Height);
			this.LegendMargin *= new SizeF(factor.Width, factor.Height);
			AreaChart.Scale(factor, specified);
			BarChart.Scale(factor, specified);
			CandleStickChart.Scale(factor, specified);
			DoughnutChart.Scale(factor, specified);
			LineChart.Scale(factor, specified);
			PieChart.Scale(factor, specified);
			base.ScaleControl(factor, specified);
		}
		#region data binding
		#region DataSource property

		public object DataSource
		{
			get { return _DataSource; }
			// Every assignment goes through BindTo, even when the source is unchanged.
			set { BindTo(value); }
		}

		#endregion

		#region OnBindingContextChanged

		protected override void OnBindingContextChanged(EventArgs e)
		{
			// Rebinds the stored source, since BindTo only stores it while no BindingContext
			// exists and the binding manager depends on the context.
			BindTo(_DataSource);
			base.OnBindingContextChanged(e);
		}

		#endregion

		/// <summary>
		/// Has to run while _listManager still refers to the old manager, because the handlers are
		/// removed from the list it holds.
		/// </summary>
		private void RemoveActiveHandlers()
		{
			if (_listManager != null)
			{
				if (_listManager.List is IBindingList)
				{
					IBindingList list = (IBindingList) _listManager.List;
					list.ListChanged -= new ListChangedEventHandler(OnListChanged);
				}
				_listManager.CurrentChanged -= new EventHandler(OnCurrentChanged);
			}
		}

		private void SetActiveHandlers()
		{
			// ListChanged is followed only for IBindingList sources; the current position is
			// followed for every source.
			if (_listManager.List is IBindingList)
			{
				IBindingList list = (IBindingList) _listManager.List;
				list.ListChanged += new ListChangedEventHandler(OnListChanged);
			}
			_listManager.CurrentChanged += new EventHandler(OnCurrentChanged);
			_propertyList = _listManager.GetItemProperties();
			_list = _listManager.List;
		}

		/// <summary>
		/// A null source drops the binding and redraws. A source that is neither IList nor
		/// IListSource throws ArgumentException before any state changes. Otherwise the old
		/// handlers are removed, and the source's CurrencyManager is fetched with an empty member
		/// path, refreshed and subscribed. With no BindingContext the source is only stored until
		/// OnBindingContextChanged binds it.
		/// </summary>
		private void BindTo(object dataSource)
		{
			if (BindingContext != null)
			{
				if (dataSource == null)
				{
					RemoveActiveHandlers();
					_listManager = null;
					_DataSource = null;
					Valid = false;
					return;
				}
				if (!(dataSource is IList) && !(dataSource is IListSource))
				{
					throw new System.ArgumentException("Not an IList or IListSource");
				}
				RemoveActiveHandlers();
				_DataSource = dataSource;
				_listManager = (CurrencyManager) this.BindingContext[dataSource, null];
				_listManager.Refresh();
				SetActiveHandlers();
				Valid = false;
			}
			else
				_DataSource = dataSource;
		}

		private void OnListChanged(object sender, ListChangedEventArgs args)
		{
			// Item changes trigger a redraw, while schema changes only reload the property
			// descriptors without redrawing.
			switch (args.ListChangedType)
			{
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemChanged:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
				case ListChangedType.Reset:
					Valid = false;
					break;

				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorChanged:
				case ListChangedType.PropertyDescriptorDeleted:
					_propertyList = _listManager.GetItemProperties();
					break;

				default:
					break;
			}
		}

		private void OnCurrentChanged(object sender, EventArgs args)
		{
			Valid = false;
		}

		/// <summary>
		/// Reports 1 while unbound, otherwise the manager's item count.
		/// </summary>
		internal int DataCount
		{
			get
			{
				if (_listManager == null)
					return 1;
				else
					return _listManager.Count;
			}
		}

		internal int ColumnCount
		{
			get
			{
				if (_propertyList == null)
					return 0;
				else
					return _propertyList.Count;
			}
		}

		/// <summary>
		/// A negative index returns the current item. An index at or past the end returns null, as
		/// does any index while unbound.
		/// </summary>
		internal object GetListItem(int index)
		{
			if (_listManager == null)
				return null;
			else if (index < 0)
				return _listManager.Current;
			else if (index < _list.Count)
				return _list[index];
			return null;
		}

		/// <summary>
		/// Both overloads return null until a source has been bound and its descriptors loaded.
		/// </summary>
		internal PropertyDescriptor GetDescriptor(string name)
		{
			if (_propertyList != null)
				return _propertyList[name];
			else
				return null;
		}

		internal PropertyDescriptor GetDescriptor(int index)
		{
			if (_propertyList != null)
				return _propertyList[index];
			else
				return null;
		}

		#endregion
		#region class data
		private PieChart _PieChart;
		private BarChart _BarChart;
		private LineChart _LineChart;
		private AreaChart _AreaChart;
		private DoughnutChart _DoughnutChart;
		private CandleStickChart _CandleStickChart;
		/// <summary>
		/// Always one of the six chart instances above; only the constructor and the ChartType
		/// setter change it.
		/// </summary>
		protected Chart CurrentChart;

		private ChartType _ChartType;
		private bool _ChartAreaClip;
		private bool _showLegend;
		private int _legendColumns;

		/// <summary>
		/// The series under the pointer at the last mouse press, or null if none was hit.
		/// </summary>
		private Series _SeriesClick;

		private SeriesCollection _Series;

		private MarginPadding _Margin;
		private MarginPadding _LegendMargin;

		private Bitmap m_bmpBackground;

		private object _DataSource;
		private CurrencyManager _listManager;
		private IList _list;
		private PropertyDescriptorCollection _propertyList;

		private System.ComponentModel.IContainer components;

		#endregion
	}
}
