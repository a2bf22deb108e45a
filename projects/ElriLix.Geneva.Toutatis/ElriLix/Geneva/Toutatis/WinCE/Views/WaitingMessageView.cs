using System;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class WaitingMessageView : Form
    {
        int _seconds;
        int _maxDuration;
        string _waitingMessage;
        string _dots;
        bool _hideRequested;
        bool _isTimeoutEnabled;

        const int DefaultMinDuration = 1;
        const int DefaultMaxDuration = 10;
        const int MaxDots = 15;

        public WaitingMessageView()
        {
            InitializeComponent();
            IsVisible = false;
        }

        #region Public interface Show & Hide

        /// <summary>
        /// Show a waiting message with the default display timeout
        /// Waiting message content = default message
        /// </summary>
        public new void Show()
        {
            Show(Properties.Resources.DefaultWaitingMessage, DefaultMaxDuration, timeoutEnabled: true);
        }

        /// <summary>
        /// Show a waiting message with the default display timeout
        /// </summary>
        /// <param name="waitingMessage">Waiting message content. Can be empty.</param>
        public void Show(string waitingMessage)
        {
            Show(waitingMessage, DefaultMaxDuration, timeoutEnabled: true);
        }

        /// <summary>
        /// Show a waiting message with a display timeout
        /// </summary>
        /// <param name="waitingMessage">Waiting message content. Can be empty.</param>
        /// <param name="maxDuration">Duration before timeout, in seconds</param>
        public void Show(string waitingMessage, int maxDuration)
        {
            Show(waitingMessage, maxDuration, timeoutEnabled: true);
        }

        /// <summary>
        /// Show a waiting message without any display timeout
        /// </summary>
        /// <param name="waitingMessage">Waiting message content. Can be empty.</param>
        public void ShowWithoutTimeout(string waitingMessage)
        {
            Show(waitingMessage, DefaultMaxDuration, timeoutEnabled: false);
        }

        void Show(string waitingMessage, int maxDuration, bool timeoutEnabled)
        {
            if (string.IsNullOrEmpty(waitingMessage))
            {
                throw new ArgumentNullException("waitingMessage", "The waiting message is null or empty");
            }

            if (maxDuration < DefaultMinDuration)
            {
                throw new ArgumentOutOfRangeException("maxDuration", "Max duration is below min duration");
            }
                        
            _hideRequested = false;
            _seconds = 0;
            _dots = string.Empty;
            _maxDuration = maxDuration;

            IsVisible = true;

            WaitingMessage.Text = _waitingMessage = waitingMessage;

            oneSecondTimer.Enabled = true;
            _isTimeoutEnabled = timeoutEnabled;
            base.Show();
            this.Refresh();
        }

        /// <summary>
        /// Hide the waiting message. If minimum display duration is not reached,
        /// hide command is delayed until this minimum duration is reached
        /// </summary>
        public new void Hide()
        {
            if (_seconds < DefaultMinDuration)
            {
                _hideRequested = true;
                return;
            }
            
            IsVisible = false;

            oneSecondTimer.Enabled = false;
            base.Hide();
        }

        /// <summary>
        /// Gets a value indicating whether the WaitingMessage is visible.
        /// </summary>
        internal bool IsVisible { get; private set; }

        #endregion

        private void Center()
        {
            // On the instrument's screen (the views' place), not on a larger display's middle.
            Location = new System.Drawing.Point(View.ScreenSize.Width/2 - Width/2, View.ScreenSize.Height/2 - Height/2);
        }

        private void WaitingMessageView_Load(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(640, WaitingMessage.Height);
            Center();
        }

        private void oneSecondTimer_Tick(object sender, EventArgs e)
        {
            _seconds++;

            if (_hideRequested)
            {
                Hide();
                return;
            }

            _dots += ".";
            WaitingMessage.Text = string.Format(CultureInfo.InvariantCulture, "{0}{1}{0}{2}", Environment.NewLine, _waitingMessage, _dots);

            if (_seconds % MaxDots == 0)
            {
                _dots = string.Empty;
            }

            if (!_isTimeoutEnabled || _seconds*oneSecondTimer.Interval < _maxDuration*1000)
            {
                return;
            }

            Hide();
        }
    }
}
