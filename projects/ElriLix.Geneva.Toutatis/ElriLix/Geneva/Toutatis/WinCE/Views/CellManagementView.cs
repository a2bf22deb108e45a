/*
 * Maps the four arrow keys and four arrow-image clicks to cell-management commands. Each stores
 * its command in Command, then calls OnButtonSelected(ButtonState.Up) so the base view reports the
 * choice. Property setters swap each arrow between its selected and normal image and format the
 * stirring-speed and security-time labels. Any other key falls through to the base view.
 */
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE;
using ElriLix.Geneva.WinCE.Tools;
using System;
using System.Globalization;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
	public partial class CellManagementView : View, ICellManagementView
	{
		/// <summary>
		/// Backs SecurityTime; starts at zero until a value is set.
		/// </summary>
		private TimeSpan _time = new TimeSpan(0,0,0);

		public CellManagementView(ILogger logger, ISoundsPlayer player)
			: base(logger, player)
		{
            InitializeComponent();
        }

		protected override void ProcessKeyDown(System.Windows.Forms.Keys key)
		{
			// Up, Right, Left and Down run the same methods as the matching arrow-image clicks.
			switch (key)
			{
				case System.Windows.Forms.Keys.Up:
					SendCommandStop();
					break;
				case System.Windows.Forms.Keys.Right:
					SendCommandEmptyCell();
					break;
				case System.Windows.Forms.Keys.Left:
					SendCommandFillCell();
					break;
				case System.Windows.Forms.Keys.Down:
					SendCommandToggleStirring();
					break;
				default:
					base.ProcessKeyDown(key);
					break;
			}
		}

		private void SendCommandEmptyCell()
		{
			// Command is set before OnButtonSelected so it is already in place when that call
			// runs.
			this.Command = CellManagementCommand.EmptyCell;

			OnButtonSelected(ButtonState.Up);
		}

		private void SendCommandFillCell()
		{
			this.Command = CellManagementCommand.FillCell;

			OnButtonSelected(ButtonState.Up);
		}

		private void SendCommandStop()
		{
			this.Command = CellManagementCommand.Stop;

			OnButtonSelected(ButtonState.Up);
		}

		private void SendCommandToggleStirring()
		{
			this.Command = CellManagementCommand.DisableStirring;

			OnButtonSelected(ButtonState.Up);
		}

		public bool ArrowsUpVisible
		{
			set
			{
				// Both images share one location, so showing one and hiding the other swaps the
				// arrow's look; true shows the selected image.
				this.pctbUpArrowSelected.Visible = value;
				this.pctbUpArrow.Visible = !value;
			}
		}
		
		public bool ArrowsRightVisible
		{
			set
			{
				this.pctbRightArrowSelected.Visible = value;
				this.pctbRightArrow.Visible = !value;
			}
		}

		public bool ArrowsLeftVisible
		{
			set
			{
				this.pctbLeftArrowSelected.Visible = value;
				this.pctbLeftArrow.Visible = !value;
			}
		}

		public bool ArrowsDownVisible
		{
			set
			{
				this.pctbDownArrowSelected.Visible = value;
				this.pctbDownArrow.Visible = !value;
			}
		}

		private void pctbUpArrow_Click(object sender, EventArgs e)
		{
			SendCommandStop();
		}

		/// <summary>
		/// The designer wires both down-arrow images to this handler.
		/// </summary>
		private void pctbDownArrow_Click(object sender, EventArgs e)
		{
			SendCommandToggleStirring();
		}

		private void pctbLeftArrow_Click(object sender, EventArgs e)
		{
			SendCommandFillCell();
		}

		private void pctbRightArrow_Click(object sender, EventArgs e)
		{
			SendCommandEmptyCell();
		}

		public int StirringSpeedPercent
		{
			set
			{
				// For example, 75 becomes "75%", with digits formatted by the current culture.
				this.lblStirringValue.Text = value.ToString(CultureInfo.CurrentCulture) + "%";
			}
		}

		public CellManagementCommand Command { get; private set; }

		public TimeSpan SecurityTime
		{
			get
			{
				return _time;
			}
			set
			{
				_time = value;
				// Only Minutes and Seconds are shown, so hours drop out: 90 seconds gives "1:30",
				// and 1 h 5 min 7 s gives "5:07".
				this.lbSecutiryTimeValue.Text = string.Format(CultureInfo.InvariantCulture, "{0:0}:{1:00}", _time.Minutes, _time.Seconds);
			}
		}
	}
}
