/*
 * Builds the main menu as a tile grid: fixed tiles sit on row 2, and application tiles are handed
 * out slot by slot across rows 0 and 1 by SetApplicationControlItem, which also registers each
 * tile for arrow-key navigation. The constructor hides every application tile, so a tile shows
 * only once a slot is assigned to it. RemoveAllApplicationControlNavigations hides and unregisters
 * those tiles and rewinds both slot counters, so the menu can be filled again. When KfInstrument
 * is true, applications use row 0 only and row 1 holds the cell management and syringe activation
 * tiles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Presenters;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    /// <summary>
    /// Main menu
    /// </summary>
    public partial class MainView : View, IMainView
    {
        /// <summary>
        /// Matches the five slots in each position array; the bound check in
        /// SetApplicationControlItem relies on this to avoid indexing past an array.
        /// </summary>
        private const int MaxTilesPerLine = 5;

        /// <summary>
        /// Index of the next free slot in each row, which is also the number of tiles assigned
        /// there since the last reset.
        /// </summary>
        private int _nextIndexFirstLine;
        private int _nextIndexSecondLine;
        /// <summary>
        /// Maps a profile index to the slot it was given; emptied by
        /// RemoveAllApplicationControlNavigations.
        /// </summary>
        private readonly IDictionary<int, ControlPosition> _positionFromProfileIndex;
        private readonly ControlPosition[] _positionsFirstLine;
        private readonly ControlPosition[] _positionsSecondLine;

        public MainView(ILogger logger, ISoundsPlayer player)
            : base(logger, player)
        {
            InitializeComponent();
            ArrowKeyManager = new TilesOnlyArrowKeysManager(logger);
            _positionFromProfileIndex = new Dictionary<int, ControlPosition>();

            // X is the grid column and Y the row passed to DefineControlNavigation: application
            // tiles use rows 0 and 1, and the fixed tiles use row 2.
            _positionsFirstLine = new[]
            {
                new ControlPosition { Control = tileApplication0, X = 0, Y = 0 },
                new ControlPosition { Control = tileApplication1, X = 1, Y = 0 },
                new ControlPosition { Control = tileApplication2, X = 2, Y = 0 },
                new ControlPosition { Control = tileApplication3, X = 3, Y = 0 },
                new ControlPosition { Control = tileApplication4, X = 4, Y = 0 }
            };

            if (!KfInstrument)
            {
                _positionsSecondLine = new[]
                {
                    new ControlPosition { Control = tileApplication10, X = 0, Y = 1 },
                    new ControlPosition { Control = tileApplication11, X = 1, Y = 1 },
                    new ControlPosition { Control = tileApplication12, X = 2, Y = 1 },
                    new ControlPosition { Control = tileApplication13, X = 3, Y = 1 },
                    new ControlPosition { Control = tileApplication14, X = 4, Y = 1 }
                };
                tileCellManagement.Visible = false;
                tileSyringeActivation.Visible = false;
            }

            foreach (ControlPosition position in _positionsFirstLine)
            {
                position.Control.Visible = false;
            }

            if (!KfInstrument)
            {
                foreach (ControlPosition position in _positionsSecondLine)
                {
                    position.Control.Visible = false;
                }
            }

            MemoryUsage.LogMemoryUsage(false, logger);
        }

        /// <summary>
        /// Selects the layout: when true, application tiles go to row 0 only and row 1 is left for
        /// the two extra tiles.
        /// </summary>
        public bool KfInstrument { private get; set; }

        public bool ActivateKFTiles
        {
            set
            {
                tileCellManagement.Visible = value;
                tileSyringeActivation.Visible = value;
            }
        }

        public override void DefineControlNavigation()
        {
            DefineControlNavigation(0, 2, tileDataLog, NavigationProfile.DataLog);
            // The calibration tile opens a different navigation profile on such instruments.
            DefineControlNavigation(1, 2, tileCalibration, KfInstrument ? NavigationProfile.KfCalibration : NavigationProfile.Calibration);
            DefineControlNavigation(2, 2, tileSettings, NavigationProfile.Settings);
            DefineControlNavigation(3, 2, tileMaintenance, NavigationProfile.Maintenance);
            DefineControlNavigation(4, 2, tilePurge, NavigationProfile.Purge);
            if (KfInstrument)
            {
                // These two tiles take columns 0 and 1 of row 1, the row that holds no application
                // tiles in this mode.
                DefineControlNavigation(0, 1, tileCellManagement, NavigationProfile.CellManagement);
                DefineControlNavigation(1, 1, tileSyringeActivation, NavigationProfile.SyringeActivation);
                tileCellManagement.Visible = true;
                tileSyringeActivation.Visible = true;
            }
        }

        public void SetBuretteActivationControlItem(bool isEnable)
        {
            tilePurge.Enabled = isEnable;
            tileSyringeActivation.Enabled = isEnable;
        }

        public void SetApplicationControlItem(bool firstLine, NavigationProfile profile, int profileIndex, string text)
        {
            string message = string.Format(CultureInfo.InvariantCulture, "{0}.SetApplicationControlItem: profileIndex={1}, text={2}", this, profileIndex, text);
            Logger.Log(LoggerSeverity.Information, message, "KEY");

            // Application items all go to the first row in this mode, whatever firstLine says, so
            // only that counter is checked. For example, after five items _nextIndexFirstLine is
            // 5, so a sixth call logs an error and adds nothing.
            if (((firstLine || KfInstrument) && _nextIndexFirstLine >= MaxTilesPerLine) || (!firstLine && !KfInstrument && _nextIndexSecondLine >= MaxTilesPerLine))
            {
                Logger.Log(LoggerSeverity.Error, "SetApplicationControlItem -> No available slot", "VIEW");
                return;
            }

            ControlPosition position;
            if (!KfInstrument)
            {
                position = firstLine
                    ? _positionsFirstLine[_nextIndexFirstLine++]
                    : _positionsSecondLine[_nextIndexSecondLine++];
            }
            else
            {
                position = _positionsFirstLine[_nextIndexFirstLine++];
            }

            position.Control.Visible = true;
            position.Control.Enabled = true;
            position.Control.Text = text;
            // Dictionary.Add throws if this profile index is already present, and only a reset
            // empties the dictionary.
            _positionFromProfileIndex.Add(profileIndex, position);
            DefineControlNavigation(position.X, position.Y, position.Control, profile, profileIndex);

            // Selects the first tile placed when nothing is selected yet; an existing selection
            // elsewhere is kept.
            if (CurrentSelectableControl == null || CurrentSelectableControl == position.Control)
            {
                CurrentSelectableControl = position.Control;
            }
        }

        public void RemoveAllApplicationControlNavigations()
        {
            // The counters rewind so the next SetApplicationControlItem call fills slots again
            // from column 0.
            _nextIndexFirstLine = 0;
            _nextIndexSecondLine = 0;

            foreach (ControlPosition position in _positionsFirstLine)
            {
                RemovePosition(position);
            }

            if (!KfInstrument)
            {
                foreach (ControlPosition position in _positionsSecondLine)
                {
                    RemovePosition(position);
                }
            }

            _positionFromProfileIndex.Clear();
        }

        private void btnCloseHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Undoes a slot assignment: hides the tile, detaches its click handler, drops it from
        /// ControlItems and frees its grid cell in the arrow-key manager.
        /// </summary>
        private void RemovePosition(ControlPosition position)
        {
            position.Control.Visible = false;
            position.Control.Click -= ControlItemClickHandler;
            ControlItems.Remove(position.Control);
            if (ArrowKeyManager != null)
            {
                ArrowKeyManager.RemoveControlItem(position.X, position.Y);
            }
        }

        /// <summary>
        /// A value type, so the arrays and the dictionary hold copies of the position, while the
        /// Control reference inside them is shared.
        /// </summary>
        private struct ControlPosition
        {
            public Control Control;
            public int X;
            public int Y;
        }
    }
}
