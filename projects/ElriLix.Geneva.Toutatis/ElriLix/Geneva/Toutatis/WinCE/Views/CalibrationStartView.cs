#region Using Statements
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// View displaying the main screen of the calibration
    /// </summary>
    public partial class CalibrationStartView : View, ICalibrationStartView
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationStartView"/> class.
        /// Constructor
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="player">The player.</param>
        public CalibrationStartView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();

            // The form resource places no control: the tiles in a column at the left and the lines beside them, as the run start screen places its own.
            Control[] tiles = { tileElectrode, tileOperator, tileBuffer, tileStart };
            for (int tile = 0; tile < tiles.Length; tile++)
            {
                tiles[tile].Bounds = new Rectangle(10, 45 + (tile * 95), 150, 90);
            }

            pairsProbe.Bounds = new Rectangle(170, 45, 460, 28);
            pairsOperator.Bounds = new Rectangle(170, 75, 460, 28);
            pairsBufferSet.Bounds = new Rectangle(170, 105, 460, 28);
            foreach (Pairs pairs in new[] { pairsProbe, pairsOperator, pairsBufferSet })
            {
                pairs.BoldSplitPercent = 25; // the lines are narrower beside the tiles: a wider value column for the standard set's sentence
            }

            lblProbeStatus.Bounds = new Rectangle(170, 165, 460, 50);
            labelAdvices.Bounds = new Rectangle(170, 330, 460, 100);
            ArrowKeyManager = new TilesOnlyArrowKeysManager(logger);
            pairsOperator.BoldText = Resources.Operator;
            pairsProbe.BoldText = Resources.Probe;
        }

        #endregion

        #region Implementation of View

        /// <summary>
        /// Defines the navigation.
        /// </summary>
        public override void DefineControlNavigation()
        {
            DefineControlNavigation(0, 3, tileStart, NavigationProfile.ElectrodeCalibrationStart);
            DefineControlNavigation(0, 2, tileBuffer, NavigationProfile.ElectrodeCalibrationSolutionInformation);
            DefineControlNavigation(0, 1, tileOperator, NavigationProfile.ElectrodeCalibrationOperatorId);
            DefineControlNavigation(0, 0, tileElectrode, NavigationProfile.ElectrodeCalibrationInfo);
        }

        #endregion

        #region Implementation of ICalibrationStartView

        /// <summary>
        /// Sets the probe description.
        /// </summary>
        /// <value>The probe description.</value>
        public string ProbeDescription
        {
            set { pairsProbe.NormalText = value; }
        }

        /// <summary>
        /// Sets the probe status.
        /// </summary>
        /// <value>The probe status.</value>
        public string ProbeStatus
        {
            set
            {
                lblProbeStatus.Text = value;
                lblProbeStatus.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Sets the operator.
        /// </summary>
        /// <value>The operator.</value>
        public string Operator
        {
            set { pairsOperator.NormalText = value; }
        }

        /// <summary>
        /// Sets the buffer set.
        /// </summary>
        /// <value>The buffer set.</value>
        public string BufferSet
        {
            set { pairsBufferSet.NormalText = value; }
        }

        /// <summary>
        /// Sets the start advices.
        /// </summary>
        /// <value>The start advices.</value>
        public string StartAdvices
        {
            set { labelAdvices.Text = value; }
        }

        /// <summary>
        /// Sets the tile buffer text.
        /// </summary>
        /// <value>The tile buffer text.</value>
        public string TileBufferText
        {
            set { tileBuffer.Text = value; }
        }

        /// <summary>
        /// Sets the label buffer text.
        /// </summary>
        /// <value>The label buffer text.</value>
        public string LabelBuffer
        {
            set { pairsBufferSet.BoldText = value; }
        }

        #endregion
    }
}
