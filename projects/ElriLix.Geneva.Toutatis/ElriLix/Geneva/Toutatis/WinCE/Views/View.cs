namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using ElriLix.Geneva.Common.Services;
    using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
    using ElriLix.Geneva.Toutatis.WinCE.Presenters;
    using ElriLix.Geneva.WinCE.Tools;
    using ElriLix.Geneva.WinCE.Windows.Forms.Tools;
    using ButtonState = ElriLix.Geneva.Toutatis.WinCE.ButtonState;
    using WindowsFormsSynchronizationContext = ElriLix.Geneva.WinCE.Windows.Forms.Tools.WindowsFormsSynchronizationContext;

    /// <summary>
    /// Base of every MVP view: a full screen form with the header (title, date and time, status icons),
    /// the footer (the left and right soft keys, the arrow hint between them), the message boxes, and
    /// the keyboard navigation between the selectable controls that the view defines.
    /// Keys: F1, F2 and F3 are the left, middle and right soft keys (F2 the print key where the middle one names
    /// no key of its own), Home the home key, Enter activates
    /// the selected control, the arrows move between the controls through the <see cref="ArrowKeyManager"/>;
    /// Escape, 0 and the arrows that move to no other control reach the presenter as ButtonState Escape, Zero,
    /// Up, Down, Left and Right.
    /// </summary>
    public class View : Form, IView
    {
        /// <summary>Screen size of the instrument.</summary>
        internal static readonly Size ScreenSize = new Size(640, 480);

        private readonly Header _header;
        private readonly Footer _footer;
        private readonly InformationBox _messageBox;
        private readonly WindowsFormsSynchronizationContext _synchronizationContext;
        private readonly Thread _guiThread = Thread.CurrentThread;
        private WaitingMessageView _waitingMessageView;

        /// <summary>The states that the presenters send for a soft key they hide.</summary>
        private static readonly ButtonState[] NoKey = { ButtonState.None, ButtonState.Hidden, ButtonState.NoButton, ButtonState.Empty, ButtonState.NextHidden };

        private readonly ButtonState[] _buttons = { ButtonState.None, ButtonState.None, ButtonState.None };
        private readonly ButtonState[] _messageBoxButtons = { ButtonState.None, ButtonState.None, ButtonState.None };
        private Action<ButtonState> _messageBoxAction;
        private readonly Dictionary<Control, Point> _navigationCells = new Dictionary<Control, Point>();
        private Rectangle _firstCell;
        private readonly List<Control> _hiddenAtLoad = new List<Control>(); // hidden before the first show: a line below the visible ones, or a cell defined later
        private Control _currentSelectableControl;
        private bool? _forwardKey; // set by the base's key handling; null: a view's own handling took the key

        /// <summary>
        /// Initializes a new instance of the <see cref="View"/> class.
        /// </summary>
        /// <param name="logger">Global logger</param>
        /// <param name="player">Sounds player</param>
        public View(ILogger logger, ISoundsPlayer player)
        {
            Logger = logger;
            Player = player;
            ControlItems = new Dictionary<Control, ControlItem>();
            _synchronizationContext = new WindowsFormsSynchronizationContext();

            SuspendLayout();
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            ClientSize = ScreenSize;
            BackColor = Constants.GarlaviaWhite;

            _header = new Header { Dock = DockStyle.Top, TabStop = false };
            _footer = new Footer { Dock = DockStyle.Bottom, TabStop = false };
            _footer.Click += FooterClickHandler;
            _messageBox = new InformationBox
            {
                Visible = false,
                TabStop = false,
                Size = new Size(560, 200),
                Location = new Point((ScreenSize.Width - 560) / 2, (ScreenSize.Height - 200) / 2),
                TextFont = ToutatisFont.Medium,
            };
            Controls.Add(_messageBox);
            Controls.Add(_header);
            Controls.Add(_footer);
            ResumeLayout(false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="View"/> class for the designer, without logger nor player.
        /// </summary>
        protected View() : this(null, null)
        {
        }

        #region Events

        /// <summary>Raised when a soft key (or the home key) is pressed.</summary>
        public event EventHandler<ButtonSelectedEventArgs> ButtonSelected;

        /// <summary>Raised when a selectable control that carries a navigation profile gets selected.</summary>
        public event EventHandler<ControlItemSelectedEventArgs> ControlItemSelected;

        #endregion

        #region Properties

        /// <summary>Global logger.</summary>
        protected ILogger Logger { get; private set; }

        /// <summary>Sounds player.</summary>
        protected ISoundsPlayer Player { get; private set; }

        /// <summary>Chooses the control an arrow key moves to; null when the view has no navigation.</summary>
        protected BaseArrowKeysManager ArrowKeyManager { get; set; }

        /// <summary>True to let the selected control have the keys the view does not use.</summary>
        protected bool SendKeyDownToCurrentSelectableControl { get; set; }

        /// <summary>The navigation profile and index of each selectable control.</summary>
        protected IDictionary<Control, ControlItem> ControlItems { get; private set; }

        /// <summary>
        /// The selected control. Selecting a control that carries a navigation profile raises ControlItemSelected.
        /// </summary>
        protected Control CurrentSelectableControl
        {
            get { return _currentSelectableControl; }
            set
            {
                _currentSelectableControl = value;
                if (value == null)
                {
                    return;
                }

                value.Select();
                ControlItem item;
                if (ControlItems.TryGetValue(value, out item))
                {
                    OnControlItemSelected(item.Profile, item.Index);
                }
            }
        }

        /// <summary>Date and time shown in the header.</summary>
        public string HeaderDateTime
        {
            get { return _header.DateTimeText; }
            set { _header.DateTimeText = value; }
        }

        /// <summary>Title of the view, shown in the header.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (_header != null)
                {
                    _header.HeaderText = value;
                }
            }
        }

        /// <summary>True while a message box waits for the user's answer.</summary>
        public bool IsBlockingMessageBoxDisplayed
        {
            get { return _messageBoxAction != null; }
        }

        /// <summary>Runs actions in the GUI thread.</summary>
        public ISynchronizationContext SynchronizationContext
        {
            get { return _synchronizationContext; }
        }

        #endregion

        #region Show

        /// <summary>Shows the view modally.</summary>
        void IView.ShowDialog()
        {
            ShowDialog();
        }

        /// <summary>Launches the file explorer of the device.</summary>
        public void LaunchExplorer()
        {
            ApplicationLaunchHelper.LaunchExplorer(Logger);
        }

        #endregion

        #region Header and footer

        /// <summary>Sets the image of the title.</summary>
        public void SetTitleIcon(TitleIcon titleIcon)
        {
            switch (titleIcon)
            {
                case TitleIcon.Calibrate:
                case TitleIcon.CalibrateElectrode:
                case TitleIcon.Calibration:
                case TitleIcon.CalibrationElectrode:
                case TitleIcon.ElectrodeCalibration:
                case TitleIcon.VolumeCalibration:
                    _header.HeaderImage = ToutatisMenuImage.Calibrate;
                    break;
                case TitleIcon.Folder:
                case TitleIcon.DataLog:
                case TitleIcon.Results:
                    _header.HeaderImage = ToutatisMenuImage.Folder;
                    break;
                case TitleIcon.Home:
                    _header.HeaderImage = ToutatisMenuImage.Home;
                    break;
                case TitleIcon.Maintenance:
                case TitleIcon.MaintenanceBalance:
                case TitleIcon.PumpCassetteReplacement:
                    _header.HeaderImage = ToutatisMenuImage.Maintenance;
                    break;
                case TitleIcon.Settings:
                case TitleIcon.Setting:
                case TitleIcon.SystemSettings:
                case TitleIcon.SystemSecurity:
                    _header.HeaderImage = ToutatisMenuImage.Settings;
                    break;
                case TitleIcon.SyringeResults:
                case TitleIcon.SyringeTest:
                    _header.HeaderImage = ToutatisMenuImage.SyringeResults;
                    break;
                case TitleIcon.None:
                    _header.HeaderImage = ToutatisMenuImage.None;
                    break;
                default:
                    _header.HeaderImage = ToutatisMenuImage.Sample;
                    break;
            }
        }

        /// <summary>Shows the printer state in the header (first icon).</summary>
        public void SetPrinterIcon(PrinterState printerState)
        {
            switch (printerState)
            {
                case PrinterState.Ready:
                case PrinterState.Connected:
                    _header.Icon1 = ToutatisIconImage.Printer;
                    break;
                case PrinterState.Error:
                case PrinterState.NoPaper:
                    _header.Icon1 = ToutatisIconImage.PrinterError;
                    break;
                case PrinterState.Wait:
                case PrinterState.BatteryLow:
                    _header.Icon1 = ToutatisIconImage.PrinterWait;
                    break;
                default:
                    _header.Icon1 = ToutatisIconImage.None;
                    break;
            }
        }

        /// <summary>Shows the states of the two smart probes in the header (second and third icons).</summary>
        public void SetIntelliCalIcon(IntellicalState intellicalState1, IntellicalState intellicalState2)
        {
            _header.Icon2 = GetProbeIcon(intellicalState1, ToutatisIconImage.Sensor1);
            _header.Icon3 = GetProbeIcon(intellicalState2, ToutatisIconImage.Sensor2);
        }

        /// <summary>Shows or hides the USB flash drive icon.</summary>
        public void SetUsbIcon(bool visible)
        {
            _header.Icon4 = visible ? ToutatisIconImage.USB : ToutatisIconImage.None;
        }

        /// <summary>Shows or hides the database full icon.</summary>
        public void SetDatabaseFullIcon(bool visible)
        {
            _header.Icon5 = visible ? ToutatisIconImage.DatabaseFull : ToutatisIconImage.None;
        }

        /// <summary>Shows or hides the lock icon (instrument locked by a PC).</summary>
        public void SetLockIcon(bool visible)
        {
            _header.Icon6 = visible ? ToutatisIconImage.Lock : ToutatisIconImage.None;
        }

        /// <summary>Sets the states of the left, middle and right soft keys (presenters call it from their worker threads too).</summary>
        public void SetButtonsState(ButtonState leftButton, ButtonState middleButton, ButtonState rightButton)
        {
            _buttons[0] = leftButton;
            _buttons[1] = middleButton;
            _buttons[2] = rightButton;
            this.BeginInvokeIfRequired(() =>
            {
                if (_messageBoxAction == null)
                {
                    ShowButtons(_buttons);
                }
            });
        }

        private static ToutatisIconImage GetProbeIcon(IntellicalState state, ToutatisIconImage connected)
        {
            switch (state)
            {
                case IntellicalState.NoConnection:
                    return ToutatisIconImage.None;
                case IntellicalState.Busy:
                    return connected == ToutatisIconImage.Sensor1 ? ToutatisIconImage.Sensor1Wait : ToutatisIconImage.Sensor2Wait;
                case IntellicalState.Error:
                    return connected == ToutatisIconImage.Sensor1 ? ToutatisIconImage.Sensor1Warning : ToutatisIconImage.Sensor2Warning;
                default:
                    return connected;
            }
        }

        private void ShowButtons(ButtonState[] buttons)
        {
            _footer.LeftText = Array.IndexOf(NoKey, buttons[0]) >= 0 ? string.Empty : buttons[0].GetDescription();
            _footer.RightText = Array.IndexOf(NoKey, buttons[2]) >= 0 ? string.Empty : buttons[2].GetDescription();
            _footer.Arrow = GetArrow(buttons[1]);
        }

        private static FooterArrow GetArrow(ButtonState middleButton)
        {
            switch (middleButton)
            {
                case ButtonState.Up:
                case ButtonState.Down:
                case ButtonState.UpDown:
                case ButtonState.UpDownArrows:
                case ButtonState.UpDownEnter:
                case ButtonState.Scroll:
                    return FooterArrow.VerticalArrow;
                case ButtonState.Left:
                case ButtonState.Right:
                case ButtonState.LeftRightArrows:
                case ButtonState.LeftRightPrint:
                case ButtonState.PreviousNext:
                    return FooterArrow.HorizontalArrow;
                case ButtonState.Arrows:
                    return FooterArrow.BothArrows;
                default:
                    return FooterArrow.NoArrow;
            }
        }

        private void FooterClickHandler(object sender, EventArgs args)
        {
            var footerArgs = args as FooterClickEventArgs;
            if (footerArgs != null)
            {
                PressSoftKey(footerArgs.ButtonType == FooterButtonType.Left ? 0 : 2);
            }
        }

        #endregion

        #region Message boxes

        /// <summary>Shows a message until it is hidden, without changing the soft keys.</summary>
        public void ShowPersistentInformationBox(string text)
        {
            ShowPersistentInformationBox(text, PersistentInformationBoxType.Information);
        }

        /// <summary>Shows a message until it is hidden and plays a sound.</summary>
        public void ShowPersistentInformationBox(string text, SoundId soundId)
        {
            RunInGuiThread(() =>
            {
                ShowMessage(text, InformationStatus.Normal);
                PlaySound(soundId);
            });
        }

        /// <summary>Shows a message of the given type until it is hidden.</summary>
        public void ShowPersistentInformationBox(string text, PersistentInformationBoxType infoType)
        {
            RunInGuiThread(() =>
            {
                switch (infoType)
                {
                    case PersistentInformationBoxType.Warning:
                        ShowMessage(text, InformationStatus.Warning);
                        PlaySound(SoundId.Information);
                        break;
                    case PersistentInformationBoxType.Error:
                        ShowMessage(text, InformationStatus.Error);
                        PlaySound(SoundId.ErrorAlarm);
                        break;
                    case PersistentInformationBoxType.InformationWithoutSound:
                    case PersistentInformationBoxType.None:
                        ShowMessage(text, InformationStatus.Normal);
                        break;
                    default:
                        ShowMessage(text, InformationStatus.Normal);
                        PlaySound(SoundId.Information);
                        break;
                }
            });
        }

        /// <summary>Hides the persistent message.</summary>
        public void HidePersistentInformationBox()
        {
            RunInGuiThread(() =>
            {
                if (_messageBoxAction == null)
                {
                    _messageBox.Visible = false;
                }
            });
        }

        /// <summary>Shows a message that waits for the user's answer, with a sound.</summary>
        public void ShowUserMessageBox(string text, UserMessageBoxType infoType, Action<ButtonState> action)
        {
            ShowUserMessageBox(text, infoType, action, true);
        }

        /// <summary>
        /// Shows a message that waits for the user's answer: the soft keys offer the answers of the type,
        /// and the answer chosen is handed to the action once the message is hidden.
        /// </summary>
        public void ShowUserMessageBox(string text, UserMessageBoxType infoType, Action<ButtonState> action, bool playSound)
        {
            ButtonState left = ButtonState.None, middle = ButtonState.None, right = ButtonState.Ok;
            InformationStatus status = InformationStatus.Normal;
            switch (infoType)
            {
                case UserMessageBoxType.InformationStop:
                case UserMessageBoxType.InformationStopUpDown:
                    left = ButtonState.Stop;
                    right = ButtonState.None;
                    break;
                case UserMessageBoxType.InformationStopOk:
                case UserMessageBoxType.InformationStopUpDownOk:
                    left = ButtonState.Stop;
                    break;
                case UserMessageBoxType.InformationStopUpDownSkip:
                    left = ButtonState.Stop;
                    right = ButtonState.Skip;
                    break;
                case UserMessageBoxType.InformationStopContinue:
                    left = ButtonState.Stop;
                    right = ButtonState.Continue;
                    break;
                case UserMessageBoxType.InformationCancel:
                case UserMessageBoxType.WaitingMessage:
                case UserMessageBoxType.WaitingData:
                case UserMessageBoxType.PersistentWait:
                    left = ButtonState.Cancel;
                    right = ButtonState.None;
                    break;
                case UserMessageBoxType.Skip:
                case UserMessageBoxType.SkippableMeasurement:
                    right = ButtonState.Skip;
                    break;
                case UserMessageBoxType.Yes:
                    right = ButtonState.Yes;
                    break;
                case UserMessageBoxType.Info:
                    right = ButtonState.Back;
                    break;
                case UserMessageBoxType.ConfirmApply:
                    left = ButtonState.Cancel;
                    right = ButtonState.Yes;
                    break;
                case UserMessageBoxType.OkCancel:
                case UserMessageBoxType.OkCancelInformation:
                    left = ButtonState.Cancel;
                    break;
                case UserMessageBoxType.ExclamationRetryCancel:
                    left = ButtonState.Cancel;
                    status = InformationStatus.Warning;
                    break;
                case UserMessageBoxType.ExclamationErrorNo:
                    left = ButtonState.No;
                    right = ButtonState.Yes;
                    status = InformationStatus.Warning;
                    break;
                case UserMessageBoxType.YesNoQuestion:
                case UserMessageBoxType.YesNo:
                case UserMessageBoxType.Question:
                case UserMessageBoxType.Confirmation:
                    left = ButtonState.No;
                    right = ButtonState.Yes;
                    break;
                case UserMessageBoxType.ErrorYesNo:
                case UserMessageBoxType.MessageBoxErrorYesNo:
                    left = ButtonState.No;
                    right = ButtonState.Yes;
                    status = InformationStatus.Error;
                    break;
                case UserMessageBoxType.Error:
                case UserMessageBoxType.ErrorMessageBox:
                case UserMessageBoxType.ExclamationError:
                case UserMessageBoxType.Alarm:
                case UserMessageBoxType.ValueOutOfRange:
                    status = InformationStatus.Error;
                    break;
                case UserMessageBoxType.Warning:
                    status = InformationStatus.Warning;
                    break;
                case UserMessageBoxType.WarningMessageBoxWithPause:
                    right = ButtonState.Resume;
                    status = InformationStatus.Warning;
                    break;
                case UserMessageBoxType.MessageBoxWithoutPause:
                    left = ButtonState.Cancel;
                    right = ButtonState.Resume;
                    break;
            }

            _messageBoxButtons[0] = left;
            _messageBoxButtons[1] = middle;
            _messageBoxButtons[2] = right;
            _messageBoxAction = action ?? (state => { });
            RunInGuiThread(() =>
            {
                ShowButtons(_messageBoxButtons);
                ShowMessage(text, status);
                if (playSound)
                {
                    PlaySound(status == InformationStatus.Error ? SoundId.ErrorAlarm : SoundId.Information);
                }
            });
        }

        /// <summary>Hides the message that waits for an answer, without answering.</summary>
        public void HideUserMessageBox()
        {
            _messageBoxAction = null;
            RunInGuiThread(() =>
            {
                _messageBox.Visible = false;
                ShowButtons(_buttons);
            });
        }

        /// <summary>Shows a waiting message that hides itself after the default delay.</summary>
        public void ShowAutoHideWaitingMessageBox(string waitingMessage)
        {
            RunInGuiThread(() => WaitingMessage.Show(waitingMessage));
        }

        /// <summary>Shows a waiting message with the default timeout.</summary>
        public void ShowWaitingMessageBox(string waitingMessage)
        {
            RunInGuiThread(() => WaitingMessage.Show(waitingMessage));
        }

        /// <summary>Shows a waiting message with a timeout in seconds.</summary>
        public void ShowWaitingMessageBox(string waitingMessage, int maxDuration)
        {
            RunInGuiThread(() => WaitingMessage.Show(waitingMessage, maxDuration));
        }

        /// <summary>Shows a waiting message until it is hidden.</summary>
        public void ShowWaitingMessageBoxWithoutTimeout(string waitingMessage)
        {
            RunInGuiThread(() => WaitingMessage.ShowWithoutTimeout(waitingMessage));
        }

        /// <summary>Hides the waiting message (it may stay a little longer, see <see cref="WaitingMessageView.Hide"/>).</summary>
        public void HideWaitingMessageBox()
        {
            RunInGuiThread(() =>
            {
                if (_waitingMessageView != null)
                {
                    _waitingMessageView.Hide();
                }
            });
        }

        /// <summary>
        /// The waiting message, made in the GUI thread; the screen gets the keyboard back once it is gone.
        /// </summary>
        private WaitingMessageView WaitingMessage
        {
            get
            {
                if (_waitingMessageView == null)
                {
                    _waitingMessageView = new WaitingMessageView();
                    _waitingMessageView.VisibleChanged += WaitingMessageVisibleChangedHandler;
                }

                return _waitingMessageView;
            }
        }

        /// <summary>
        /// Runs an action in the GUI thread, where the view and its waiting message are made: at once when
        /// called there, else posted to it (presenters show their messages from their worker threads too).
        /// </summary>
        private void RunInGuiThread(Action action)
        {
            if (Thread.CurrentThread == _guiThread)
            {
                action();
            }
            else
            {
                _synchronizationContext.Post(action);
            }
        }

        private void WaitingMessageVisibleChangedHandler(object sender, EventArgs args)
        {
            TakeKeyboard();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            TakeKeyboard();
        }

        /// <summary>The screen takes the keyboard once it is shown without a waiting message over it (presenters show screens from their worker threads too).</summary>
        private void TakeKeyboard()
        {
            if (Visible && (_waitingMessageView == null || !_waitingMessageView.Visible))
            {
                Activate();
                (_currentSelectableControl != null && _currentSelectableControl.CanFocus ? _currentSelectableControl : this).Focus();
            }
        }

        private void ShowMessage(string text, InformationStatus status)
        {
            _messageBox.Text = text;
            _messageBox.Status = status;
            _messageBox.Visible = true;
            _messageBox.BringToFront();
            _messageBox.Refresh();
        }

        private void PlaySound(SoundId soundId)
        {
            if (Player != null)
            {
                Player.PlaySound(soundId);
            }
        }

        #endregion

        #region Navigation

        /// <summary>Defines the selectable controls of the view and their places for the arrow keys.</summary>
        public virtual void DefineControlNavigation()
        {
        }

        /// <summary>Selects the current control again (the view is shown anew).</summary>
        public void RefreshCurrentSelectableControl()
        {
            CurrentSelectableControl = _currentSelectableControl;
        }

        /// <summary>
        /// Places a selectable control at a column and a row; the first control placed is selected.
        /// </summary>
        protected void DefineControlNavigation(int defaultIndex, int defaultSubIndex, Control defaultControl)
        {
            if (ArrowKeyManager != null)
            {
                ArrowKeyManager.AddControlItem(defaultIndex, defaultSubIndex, defaultControl);
            }

            _navigationCells[defaultControl] = new Point(defaultIndex, defaultSubIndex);
            if (!_firstCell.IsEmpty && (defaultControl.Location == Point.Empty || _hiddenAtLoad.Remove(defaultControl)))
            {
                PlaceInCell(defaultControl);
            }

            if (_currentSelectableControl == null)
            {
                _currentSelectableControl = defaultControl;
            }
        }

        /// <summary>Places a selectable control that leads to a navigation profile.</summary>
        protected void DefineControlNavigation(int column, int row, Control control, NavigationProfile profile)
        {
            DefineControlNavigation(column, row, control, profile, -1);
        }

        /// <summary>Places a selectable control that leads to a navigation profile with an index.</summary>
        protected void DefineControlNavigation(int column, int row, Control control, NavigationProfile profile, int index)
        {
            ControlItems[control] = new ControlItem(profile, index);
            control.Click -= ControlItemClickHandler;
            control.Click += ControlItemClickHandler;
            DefineControlNavigation(column, row, control);
        }

        /// <summary>A tap on a selectable control selects it, then activates it like the right soft key.</summary>
        protected void ControlItemClickHandler(object sender, EventArgs args)
        {
            var control = sender as Control;
            if (control == null || _messageBoxAction != null)
            {
                return;
            }

            CurrentSelectableControl = control;
            PressSoftKey(2);
        }

        /// <summary>Raises ButtonSelected.</summary>
        protected void OnButtonSelected(ButtonState buttonState)
        {
            var handler = ButtonSelected;
            if (handler != null)
            {
                handler(this, new ButtonSelectedEventArgs(buttonState));
            }
        }

        /// <summary>Raises ControlItemSelected.</summary>
        protected void OnControlItemSelected(NavigationProfile profile, int index)
        {
            var handler = ControlItemSelected;
            if (handler != null)
            {
                handler(this, new ControlItemSelectedEventArgs(profile, index));
            }
        }

        /// <summary>
        /// Handles a key: soft keys, home, enter and the arrows. Views override it for their own keys and
        /// hand the others on to this base.
        /// </summary>
        protected virtual void ProcessKeyDown(Keys key)
        {
            _forwardKey = false;
            switch (key)
            {
                case Keys.F1:
                    PressSoftKey(0);
                    return;
                case Keys.F2:
                    PressSoftKey(1);
                    return;
                case Keys.F3:
                    PressSoftKey(2);
                    return;
                case Keys.Home:
                    OnButtonSelected(ButtonState.Home);
                    return;
                case Keys.Enter:
                    if (_currentSelectableControl != null && ControlItems.ContainsKey(_currentSelectableControl))
                    {
                        PressSoftKey(2);
                        return;
                    }

                    break;
                case Keys.Escape:
                    OnButtonSelected(ButtonState.Escape);
                    return;
                case Keys.D0:
                case Keys.NumPad0:
                    if (!SendKeyDownToCurrentSelectableControl)
                    {
                        OnButtonSelected(ButtonState.Zero);
                        return;
                    }

                    break;
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    Control target = ArrowKeyManager != null ? ArrowKeyManager.GetTargetControl(_currentSelectableControl, key) : null;
                    if (target != null && target != _currentSelectableControl)
                    {
                        CurrentSelectableControl = target;
                        return;
                    }

                    // An arrow that moves to no other control is the presenter's too, once the selected control had it.
                    ButtonState arrow = key == Keys.Up ? ButtonState.Up : key == Keys.Down ? ButtonState.Down : key == Keys.Left ? ButtonState.Left : ButtonState.Right;
                    // A view whose own handling of the key led to another screen is closed already: the arrow was its
                    if (IsHandleCreated)
                        BeginInvoke(new Action(() => OnButtonSelected(arrow)));
                    break;
            }

            _forwardKey = SendKeyDownToCurrentSelectableControl;
        }

        /// <summary>
        /// Every key goes through <see cref="ProcessKeyDown"/> first (a key that a view's own handling took goes on to the
        /// selected control when the view sends it the keys); while a message box waits for an answer, the soft keys answer it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            if (_messageBoxAction != null)
            {
                if (key == Keys.F1 || key == Keys.F2 || key == Keys.F3 || key == Keys.Enter)
                {
                    PressSoftKey(key == Keys.F1 ? 0 : key == Keys.F2 ? 1 : 2);
                }

                return true;
            }

            _forwardKey = null;
            ProcessKeyDown(key);
            return !(_forwardKey ?? SendKeyDownToCurrentSelectableControl);
        }

        private void PressSoftKey(int position)
        {
            if (_messageBoxAction != null)
            {
                ButtonState answer = _messageBoxButtons[position];
                if (answer == ButtonState.None)
                {
                    return;
                }

                Action<ButtonState> action = _messageBoxAction;
                HideUserMessageBox();
                action(answer);
                return;
            }

            // The middle key prints where its soft key names no key of its own (none, or the arrows that the arrow keys give).
            ButtonState state = position == 1 && (Array.IndexOf(NoKey, _buttons[1]) >= 0 || GetArrow(_buttons[1]) != FooterArrow.NoArrow) ? ButtonState.Print : _buttons[position];
            if (Array.IndexOf(NoKey, state) < 0)
            {
                OnButtonSelected(state);
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Lays out the controls that no form resource placed and selects the current control, before the view is
        /// first shown (the presenter asks for the selection again when it shows the view anew).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LayOutUnplacedControls();
            RefreshCurrentSelectableControl();
        }

        /// <summary>
        /// Plain layout of the controls left at the origin (the views' form resources hold no layout): the
        /// selectable controls on the grid of their navigation cells, the other visible ones stacked above them.
        /// </summary>
        private void LayOutUnplacedControls()
        {
            const int Margin = 6;
            const int LineHeight = 44;
            var stacked = new List<Control>();
            var cells = new List<Control>();
            foreach (Control control in Controls)
            {
                if (control == _header || control == _footer || control == _messageBox || control.Dock != DockStyle.None || control.Location != Point.Empty)
                {
                    continue;
                }

                if (_navigationCells.ContainsKey(control))
                {
                    cells.Add(control);
                }
                else
                {
                    (control.Visible ? stacked : _hiddenAtLoad).Add(control);
                }
            }

            stacked.Reverse();
            _hiddenAtLoad.Reverse();
            int top = _header.Height + Margin;
            int bottom = ClientSize.Height - _footer.Height - Margin;
            int width = ClientSize.Width - (2 * Margin);
            int lineHeight = Math.Min(LineHeight, (bottom - top) / Math.Max(1, stacked.Count + (cells.Count > 0 ? 2 : 0)));
            int cellsTop = top + (stacked.Count * lineHeight);
            stacked.AddRange(_hiddenAtLoad);
            foreach (Control control in stacked)
            {
                control.Bounds = new Rectangle(Margin, top, width, lineHeight - Margin);
                top += lineHeight;
            }

            if (cells.Count == 0)
            {
                return;
            }

            int columns = 1, rows = 1;
            foreach (Control control in cells)
            {
                columns = Math.Max(columns, _navigationCells[control].X + 1);
                rows = Math.Max(rows, _navigationCells[control].Y + 1);
            }

            _firstCell = new Rectangle(Margin, cellsTop, width / columns, (bottom - cellsTop) / rows);
            foreach (Control control in cells)
            {
                PlaceInCell(control);
            }
        }

        /// <summary>Places a selectable control in its navigation cell (also one defined after the first layout).</summary>
        private void PlaceInCell(Control control)
        {
            const int Margin = 6;
            Point cell = _navigationCells[control];
            control.Bounds = new Rectangle(_firstCell.X + (cell.X * _firstCell.Width), _firstCell.Y + (cell.Y * _firstCell.Height), _firstCell.Width - Margin, _firstCell.Height - Margin);
        }

        #endregion

        /// <summary>
        /// Releases the waiting message with the view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _waitingMessageView != null)
            {
                _waitingMessageView.Dispose();
                _waitingMessageView = null;
            }

            base.Dispose(disposing);
        }
    }
}
