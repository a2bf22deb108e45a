/*
 * Plays a sprite-strip animation: one horizontal bitmap is cut into equal-width frames, and a
 * Windows Forms timer repaints the panel once per interval to show the next frame. Set Bitmap,
 * FrameWidth and TimerInterval before calling StartAnimation. StartAnimation works out the frame
 * count and height from the bitmap, sizes the panel to one frame and enables the timer. Each tick
 * repaints, then moves the frame index forward and wraps it to zero after the last frame.
 * StopAnimation only disables the timer, so the frame on screen stays visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
    internal class AnimateCtl : UIPanel
    {
        #region Private fields
        /// <summary>
        /// Created once in the constructor and reused; its Tick is the only thing that changes
        /// frames.
        /// </summary>
        private readonly Timer _tmrTimer;
        private int _frameHeight;
        /// <summary>
        /// Integer division drops any leftover strip narrower than FrameWidth; for example, a strip
        /// 250 wide with FrameWidth 100 gives 2 frames.
        /// </summary>
        private int _frameCount;
        private int _currentFrame;
        #endregion
        #region Constructor
        /// <summary>
        /// Animate Control class constructor
        /// </summary>
        public AnimateCtl()
        {
            _tmrTimer = new Timer();
            _tmrTimer.Tick += Timer_Tick;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Bitmap
        /// </summary>
        public Bitmap Bitmap { get; set; }

        /// <summary>
        /// Frame width
        /// </summary>
        public int FrameWidth { get; set; }

        /// <summary>
        /// Timer interval
        /// </summary>
        public int TimerInterval { get; set; }
        #endregion
        #region Events
        /// <summary>
        /// User defined code for handling a timer tick event.
        /// </summary>
        /// <param name="sender">Event parameter.</param>
        /// <param name="e">Event parameter.</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            DrawFrame();
        }

        /// <summary>
        /// Occurs when the control is redrawn.
        /// </summary>
        /// <param name="e">An <see cref="UIPaintEventArgs"/> that contains the event data.</param>
        /// <param name="rect">The current area of the control that needs redrawing. All drawing should be clipped inside this area.</param>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            // Both values stay zero until StartAnimation runs, so nothing is drawn from the bitmap
            // before the first start.
            if ((FrameWidth > 0) && (_frameHeight > 0))
            {
                // Frame n begins at x = n * FrameWidth; for example, frame 2 with FrameWidth 32
                // copies columns 64 to 95 at full bitmap height.
                var sourceRect = new Rectangle(_currentFrame * FrameWidth, 0, FrameWidth, _frameHeight);
                Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, Bitmap, rect.X, rect.Y, sourceRect);
            }
            base.OnPaint(e, rect);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Method for starting animation
        /// </summary>
        public void StartAnimation()
        {
            // FrameWidth must be non-zero here, or the division throws; the frame index also
            // restarts at 0 on every start.
            _frameCount = Bitmap.Width / FrameWidth;
            _currentFrame = 0;
            _frameHeight = Bitmap.Height;

            Size = new Size(FrameWidth, _frameHeight);

            _tmrTimer.Interval = TimerInterval;
            _tmrTimer.Enabled = true;
        }

        /// <summary>
        /// Method for stopping animation
        /// </summary>
        public void StopAnimation()
        {
            _tmrTimer.Enabled = false;
        }

        /// <summary>
        /// Function for drawing particular frame
        /// </summary>
        private void DrawFrame()
        {
            Refresh();

            // The index moves forward after the repaint request, so the next tick shows the next
            // frame; with 4 frames it runs 0, 1, 2, 3, 0.
            if (_currentFrame < (_frameCount - 1))
            {
                _currentFrame++;
            }
            else
            {
                _currentFrame = 0;
            }
        }
        #endregion
    }
}
