using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public partial class ErrorView : View, IErrorView
    {
        // Constructor
        // -----------
        /// <summary>
        /// Initializes a new instance of the ErrorView class.
        /// </summary>
        /// <param name="logger">The log.</param>
        /// <param name="player">The player.</param>
        public ErrorView(ILogger logger, ISoundsPlayer player) : base(logger, player)
        {
            InitializeComponent();
        }
    }
}//end namespace
