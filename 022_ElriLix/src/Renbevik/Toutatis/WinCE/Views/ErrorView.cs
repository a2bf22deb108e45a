using System.Windows.Forms;
using ElriLix.Renbevik.Common.Services;
using ElriLix.Renbevik.WinCE.Tools;
using ElriLix.Renbevik.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Renbevik.Toutatis.WinCE.Views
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
