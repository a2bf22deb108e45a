/*
 * A Windows CE results screen that pages through several virtual screens, chosen with bullet
 * indicators. Bullet 0 shows the main result list. The bullets after it show chart screens, one or
 * two per curve pane. If the replicate pane is enabled, the last bullet shows the replicate
 * results. The visibility setters recompute the bullet count. The selection-changed handler then
 * switches the overlapping panels, redraws the chart for the chosen pane and reformats the
 * solution label. Callers fill ResultCurves, DerivativeCurves and EquivalentPointsList with one
 * entry per pane and set NbOfPanes and the KF mode (InitializeGraph) before any chart bullet is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;
using ElriLix.Geneva.Toutatis.WinCE.Views.Properties;
using ElriLix.Geneva.WinCE.Tools;
using Label = ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary.Label;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
  public class RunApplicationResultView : View, IRunApplicationResultView
  {
    /// <summary>
    /// Holds 1 or 2, the number of bullets each chart pane takes: the first shows the curve, and
    /// the optional second shows the same pane with its secondary series made visible.
    /// </summary>
    private int _graphsPerPanel;

    private bool _isGraphPaneVisible;

    private bool _isReplicatePaneVisible;

    private int _replicateNumber;
    private string _solutionName;
    private bool _isKFInstrument;
    /// <summary>
    /// Holds the most recent secondary series added by DrawGraphResultCurve, so the selection
    /// handler can toggle it after drawing.
    /// </summary>
    private XYSerie _secondarySerie; 
    private int _validReplicatesCount;

    private IContainer components;
    private Panel panelResult;
    private Panel panelGraph;
    private Panel panelReplicate;
    private XYChart chart;
    private ResultBox resultBox;
    private ResultBox replicateResultBox;
    private Pairs pairTemperature;
    private Pairs pairDuration;
    private Pairs pairsSolution;
    private Pairs pairsOperator;
    private VirtualScreenIndicators virtualScreenIndicators;
    protected Pairs pairsBlank;
    private Label lblTitrationMethodName;

    /// <summary>
    /// Initializes a new instance of the <see cref="RunApplicationResultView"/> class.
    /// </summary>
    /// <param name="logger">The <see cref="ILogger"/> instance for logging.</param>
    /// <param name="player">The <see cref="ISoundsPlayer"/> instance for sound playing.</param>
    public RunApplicationResultView(ILogger logger, ISoundsPlayer player)
      : base(logger, player)
    {
      ResultCurves = new List<ResultCurve>();
      DerivativeCurves = new List<ResultCurve>();
      EquivalentPointsList = new List<List<EQP>>();

      // The Pairs controls only exist after InitializeComponent runs, so the resource labels must
      // be set after it.
      InitializeComponent();

      pairTemperature.BoldText = Resources.Temperature;
      pairDuration.BoldText = Resources.Duration;
      pairsOperator.BoldText = Resources.Operator;

      // Start off with empty Graph and result set (changed through setting a property)
      _replicateNumber = 0;
      _validReplicatesCount = 0;
      _solutionName = string.Empty;

      SendKeyDownToCurrentSelectableControl = true;
      virtualScreenIndicators.SelectedBullet = 0;
      // This sets _graphsPerPanel to 2 and recomputes the bullets; with both panes hidden the
      // count becomes 1, replacing the designer's value of 2.
      DerivativeCurveVisible = true;
    }

    public override void DefineControlNavigation()
    {
      var firstControlLine = 0;
      var lastControlLine = 0;
      DefineControlNavigation(firstControlLine, lastControlLine, virtualScreenIndicators);
    }

    // Change the State of the Graph Pane.
    public bool GraphPaneVisible
    {
      set
      {
        _isGraphPaneVisible = value;
        // Recomputing here keeps the indicator count in step with the flag that the selection
        // handler reads.
        UpdateNumberOfBullets();
      }
    }

    /// <summary>
    /// Shows or hides the derivative curve graph of each pane.
    /// </summary>
    public bool DerivativeCurveVisible
    {
      set
      {
        _graphsPerPanel = value ? 2 : 1;
        UpdateNumberOfBullets();
      }
    }

    public bool ReplicatePaneVisible
    {
      set
      {
        _isReplicatePaneVisible = value;
        UpdateNumberOfBullets();
      }
    }

    /// <summary>
    /// Hide or show Temperature and Duration.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [temperature duration visible]; otherwise, <c>false</c>.
    /// </value>
    private bool TemperatureDurationVisible
    {
      set
      {
        pairDuration.Visible = value;
        pairTemperature.Visible = value;
      }
    }

    /// <summary>
    /// Update the bullets based on content visibility flags.
    /// </summary>
    private void UpdateNumberOfBullets()
    {
      // For example, with the replicate pane on, the chart pane on, 2 graphs per panel and
      // NbOfPanes 3, the count is 1 + 1 + 6 = 8: bullet 0 shows results, bullets 1 to 6 show
      // charts and bullet 7 shows replicates. NbOfPanes is only read here, so set it before these
      // flags or the count stays stale.
      virtualScreenIndicators.NumberOfBullets = 1 + (_isReplicatePaneVisible ? 1 : 0) + (_isGraphPaneVisible ? _graphsPerPanel * NbOfPanes : 0);
    }

    /// <summary>
    /// Sets the type of the AnalysisType.
    /// </summary>
    /// <value>The type of the AnalysisType.</value>
    public AnalysisType AnalysisType
    {
      set
      {
        // Standardization and calibration label the rows Standard and Titrant; every other type
        // uses Sample and Operator. SampleAnalysisType writes the same two labels, so whichever
        // setter runs last wins.
        if (value == AnalysisType.Standardization || value == AnalysisType.Calibration)
        {
          pairsSolution.BoldText = Resources.Standard;
          pairsOperator.BoldText = Resources.Titrant;
        }
        else // user, verification
        {
          pairsSolution.BoldText = Resources.Sample;
          pairsOperator.BoldText = Resources.Operator;
        }
      }
    }

    public SampleAnalysisType SampleAnalysisType
    {
      set
      {
        // The label from the extension has no trailing colon, so one is appended to match the
        // other bold labels.
        pairsSolution.BoldText = SampleAnalysisTypeExtends.ToLabel(value) + ":";
        pairsOperator.BoldText = Resources.Operator;
      }
    }

    /// <summary>
    /// Sets the blank.
    /// </summary>
    /// <value>The blank.</value>
    public string Blank
    {
      set
      {
        pairsBlank.NormalText = value;
        // The designer hides the blank row, and the first assignment shows it even when the value
        // is empty.
        pairsBlank.Visible = true;
      }
    }

    /// <summary>
    /// Sets the solution.
    /// </summary>
    /// <value>The solution.</value>
    public string Solution
    {
      set
      {
        // An unchanged name skips the reformat done in UpdateSolutionName.
        if (_solutionName == value)
        {
          return;
        }

        _solutionName = value;
        UpdateSolutionName();
      }
    }

    /// <summary>
    /// Sets the operator.
    /// </summary>
    /// <value>The operator.</value>
    public string Operator
    {
      // Operator and Titrant both write the same text field, so the last one assigned is
      // displayed.
      set { pairsOperator.NormalText = value; }
    }

    /// <summary>
    /// Sets the Titrant name in a TitrimetricMethodAnalysis.
    /// </summary>
    /// <value>The titrant.</value>
    public string Titrant
    {
      set { pairsOperator.NormalText = value; }
    }

    // Add a result to the result list.
    public void AddResult(string value, string alarmText, StatusIndicator colorIndicator)
    {
      var item = new ResultItem
      {
        MainResultText = value,
        SecondaryResultText = alarmText,
        Status = Helpers.ToResultStatus(colorIndicator),
      };
      resultBox.Items.Add(item);
    }

    /// <summary>
    /// Starts the animation of the results.
    /// </summary>
    public void StartAnimation()
    {
      resultBox.StartAnimation();
    }

    // Hide all the results.
    public void HideResults()
    {
      resultBox.Hide();
    }

    // Set the temperature with units text in the temperature description label.
    public string Temperature
    {
      set
      {
        pairTemperature.NormalText = value;
        // A null or empty value hides the row instead of showing a bare label.
        pairTemperature.Visible = !string.IsNullOrEmpty(value);
      }
    }

    // Set the duration with units text in the duration description label.
    public string Duration
    {
      set
      {
        pairDuration.NormalText = value;
        pairDuration.Visible = !string.IsNullOrEmpty(value);
      }
    }

    /// <summary>
    /// Sets the current number of the replicate.
    /// </summary>
    /// <value>The replicate number.</value>
    public int ReplicateNumber
    {
      set
      {
        if (_replicateNumber == value)
        {
          return;
        }

        _replicateNumber = value;
        UpdateSolutionName();
      }
    }

    /// <summary>
    /// Sets the valid replicates count.
    /// </summary>
    /// <value>The valid replicates count.</value>
    public int ValidReplicatesCount
    {
      set
      {
        if (_validReplicatesCount == value)
        {
          return;
        }

        _validReplicatesCount = value;
        UpdateSolutionName();
      }
    }

    /// <summary>
    /// Gets the result curves.
    /// </summary>
    /// <value>The result curves.</value>
    public List<ResultCurve> ResultCurves { get; private set; }

    /// <summary>
    /// Gets the result derivative curves.
    /// </summary>
    /// <value>The derivative curves.</value>
    public List<ResultCurve> DerivativeCurves { get; private set; }

    /// <summary>
    /// Gets the equivalent points list.
    /// </summary>
    /// <value>The equivalent points of each pane.</value>
    public List<List<EQP>> EquivalentPointsList { get; private set; }

    /// <summary>
    /// Sets the number of different panes corresponding the number of different curves to display.
    /// </summary>
    /// <value>The number of panes.</value>
    public int NbOfPanes { private get; set; }

    /// <summary>
    /// Inits the graph.
    /// </summary>
    /// <param name="isKFInstrument"></param>
    public void InitializeGraph(bool isKFInstrument)
    {
      chart.Reset();

      _isKFInstrument = isKFInstrument;
    }

    /// <summary>
    /// Draws the graph result curve.
    /// </summary>
    /// <param name="paneNumber">The pane number.</param>
    private void DrawGraphResultCurve(int paneNumber)
    {
      // Each selection redraws one pane from a reset chart, so a single chart control serves every
      // pane.
      chart.Reset();

      if (ResultCurves[paneNumber] != null)
      {
        // In KF mode the X axis is time in seconds and the primary axis is volume in mL. The
        // secondary series takes its potentials from the result curve itself, and the derivative
        // entry only decides whether that series is drawn.
        if (_isKFInstrument)
        {
          chart.XAxis.Name = "s";
          chart.PrimaryAxis.Name = VolumeUnit.mL.GetDescription();
          chart.AddXValues(ResultCurves[paneNumber].Times);
          chart.YSeries.Add(new XYSerie("volumes", Color.DarkBlue, ResultCurves[paneNumber].Volumes));
          chart.PrimaryAxis.LabelsFormat ="N3";

          if (DerivativeCurves[paneNumber] != null)
          {
            chart.SecondaryAxis.Name = VoltageUnit.mV.GetDescription();
            _secondarySerie = new XYSerie("potentials", Color.DarkOrange, ResultCurves[paneNumber].Potentials) {SecondaryAxisDisplay = true};
            chart.YSeries.Add(_secondarySerie);
            chart.SecondaryAxis.LabelsFormat = "N1";
          }
        }
        else
        {
          chart.XAxis.Name = VolumeUnit.mL.GetDescription();
          chart.PrimaryAxis.Name = ResultCurves[paneNumber].OrdinateType.GetDescription();
          chart.AddXValues(ResultCurves[paneNumber].Volumes);
          chart.YSeries.Add(new XYSerie("ordinates", Color.DarkBlue, ResultCurves[paneNumber].Ordinates));


          if (DerivativeCurves[paneNumber] != null)
          {
            // The primary axis name is built into the derivative label; for example, "pH" gives
            // "dpH/dmL".
            chart.SecondaryAxis.Name = string.Format("d{0}/dmL", chart.PrimaryAxis.Name);
            _secondarySerie = new XYSerie("derivative", Color.DarkOrange, DerivativeCurves[paneNumber].Ordinates) {SecondaryAxisDisplay = true};
            chart.YSeries.Add(_secondarySerie);
          }

          // Label precision follows the ordinate type: two decimals for pH, one for potential,
          // three for dY. Any other type keeps whatever format the chart has after Reset.
          switch (ResultCurves[paneNumber].OrdinateType)
          {
            case CurveOrdinateType.pH:
              chart.PrimaryAxis.LabelsFormat = chart.SecondaryAxis.LabelsFormat = "N2";
              break;
            case CurveOrdinateType.Potential:
              chart.PrimaryAxis.LabelsFormat = chart.SecondaryAxis.LabelsFormat = "N1";
              break;
            case CurveOrdinateType.dY:
              chart.PrimaryAxis.LabelsFormat = chart.SecondaryAxis.LabelsFormat = "N3";
              break;
          }
        }
      }

      // Equivalent-point markers are still drawn when the pane's result curve is null, but not
      // when its point list is null.
      if (EquivalentPointsList[paneNumber] == null)
      {
        return;
      }

      Color color = Color.Empty;
      foreach (EQP equivalentPoint in EquivalentPointsList[paneNumber])
      {
        // The colour sequence starts from Color.Empty, so each marker in a pane takes the next
        // colour from the helper.
        color = Helpers.GetNextColorToUse(color);

        chart.AddMarker(new XYMarker(equivalentPoint.XValue, equivalentPoint.YValue, equivalentPoint.XLabel, equivalentPoint.YLabel, equivalentPoint.Name, color));
      }
    }

    /// <summary>
    /// Sets the replicate information.
    /// </summary>
    /// <param name="lines">The <see cref="string"/> containing the lines to display.</param>
    /// <param name="colorIndicator">The result color indicator.</param>
    public void SetReplicateInformation(IEnumerable<string> lines, StatusIndicator[] colorIndicator)
    {
      replicateResultBox.Items.Clear();

      // Lines are consumed in pairs, a main text and a secondary text, with one status indicator
      // per pair. For example, 6 lines make 3 items using colorIndicator[0] to [2]. The method
      // expects an even line count and at least that many indicators.
      var linesArray = lines as string[] ?? lines.ToArray();
      int idColor = 0;
      for (int i = 0; i < linesArray.Count(); i++)
      {
        // The post-increment here, together with the loop's own increment, moves i forward by two
        // per item.
        string line1 = linesArray[i++];
        string line2 = linesArray[i];
        var item = new ResultItem
                     {
                       MainResultText = line1,
                       SecondaryResultText = line2,
                       Status = Helpers.ToResultStatus(colorIndicator[idColor++]),
                     };
        replicateResultBox.Items.Add(item);
      }

      // The chart is sized from the replicate box, 40 pixels shorter than it.
      chart.Size = new Size(replicateResultBox.Width, replicateResultBox.Height - 40);
    }

    /// <summary>
    /// Handles the SelectChanged event of the virtualScreenIndicators control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void virtualScreenIndicators_SelectionChanged(object sender, EventArgs e)
    {
      // With 8 bullets, bullet 0 shows results and bullet 7 the replicates. Bullet 4 gives paneId
      // (4-1)/2 = 1 and mod 1, so it shows pane 1 with its secondary series.
      panelResult.Visible = (virtualScreenIndicators.SelectedBullet == 0);
      panelReplicate.Visible = _isReplicatePaneVisible && virtualScreenIndicators.SelectedBullet + 1 == virtualScreenIndicators.NumberOfBullets;
      // Requiring a hidden replicate panel keeps the last bullet from also drawing a chart when
      // both panes are enabled.
      if (_isGraphPaneVisible && virtualScreenIndicators.SelectedBullet > 0 && panelReplicate.Visible == false)
      {
        int paneId = (virtualScreenIndicators.SelectedBullet - 1) / _graphsPerPanel;
        var mod = (virtualScreenIndicators.SelectedBullet - 1) % _graphsPerPanel;
        DrawGraphResultCurve(paneId);

        if (_secondarySerie != null)
        {
          // With one graph per panel, mod is always 0, so the secondary series stays hidden.
          _secondarySerie.Visible = mod == 1;
        }

        // The method name only identifies the pane when more than one curve exists; with a single
        // curve the label is left as it was.
        if (ResultCurves.Count > 1)
        {
          lblTitrationMethodName.Text = ResultCurves[paneId].Name;
          lblTitrationMethodName.Visible = true;
        }
        panelGraph.Visible = true;
      }
      else
      {
        panelGraph.Visible = false;
        lblTitrationMethodName.Visible = false;
      }

      // Hide temperature and duration for each replicate result.
      TemperatureDurationVisible = !panelReplicate.Visible;

      // The solution text depends on panelReplicate.Visible, which was just changed, so it is
      // reformatted after the panel switch.
      UpdateSolutionName();
    }

    /// <summary>
    /// Updates the name of the solution; the name is followed by the "acceptable replicates" string,
    /// if necessary.
    /// </summary>
    private void UpdateSolutionName()
    {
      //extended name containing replicates numbers
      if (panelReplicate.Visible)
      {
        // On the replicate screen, a name "X" with 2 valid out of 3 becomes "X (2 AcceptedOf 3)",
        // using the localized word. Elsewhere the count is appended directly after the
        // ReplicateNumber resource. A replicate number of 0 shows the plain name.
        pairsSolution.NormalText = _replicateNumber > 0
                                     ? string.Format(CultureInfo.CurrentCulture,
                                                     "{0} ({1} {2} {3})",
                                                     _solutionName,
                                                     _validReplicatesCount,
                                                     Resources.AcceptedOf,
                                                     _replicateNumber)
                                     : _solutionName;
      }
      else
      {
        pairsSolution.NormalText = _replicateNumber > 0
                                     ? string.Format(CultureInfo.CurrentCulture,
                                                     "{0} ({1}{2})",
                                                     _solutionName,
                                                     Resources.ReplicateNumber,
                                                     _replicateNumber)
                                     : _solutionName;
      }
    }

    /// <summary>
    /// Hides and clears the results.
    /// </summary>
    public void Terminate()
    {
      // Only the main result box is hidden and emptied; the replicate box and the chart keep their
      // content.
      resultBox.Hide();
      resultBox.Items.Clear();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style layout. The result, replicate and chart panels share the same location and
    /// size, so the selection handler shows one at a time. The bang-wrapped texts are placeholders
    /// that the setters overwrite. Each SetChildIndex(…, 0) moves a control to the front, so the
    /// last one, lblTitrationMethodName, ends up topmost. The SelectionChanged handler is wired up
    /// here.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(RunApplicationResultView));
      panelResult = new Panel();
      resultBox = new ResultBox();
      panelReplicate = new Panel();
      replicateResultBox = new ResultBox();
      panelGraph = new Panel();
      chart = new XYChart();
      pairTemperature = new Pairs();
      pairDuration = new Pairs();
      pairsSolution = new Pairs();
      pairsOperator = new Pairs();
      virtualScreenIndicators = new VirtualScreenIndicators();
      pairsBlank = new Pairs();
      lblTitrationMethodName = new Label();
      panelResult.SuspendLayout();
      panelReplicate.SuspendLayout();
      panelGraph.SuspendLayout();
      SuspendLayout();
      // 
      // panelResult
      // 
      panelResult.BackColor = Color.Transparent;
      panelResult.Controls.Add(resultBox);
      resources.ApplyResources(panelResult, "panelResult");
      panelResult.Location = new System.Drawing.Point(10, 152);
      panelResult.Size = new System.Drawing.Size(620, 252);
      panelResult.Name = "panelResult";
      // 
      // resultBox
      // 
      resultBox.BackColor = Color.Transparent;
      resources.ApplyResources(resultBox, "resultBox");
      resultBox.Size = new System.Drawing.Size(620, 252);
      resultBox.Name = "resultBox";
      // 
      // panelReplicate
      // 
      panelReplicate.BackColor = Color.Transparent;
      panelReplicate.Controls.Add(replicateResultBox);
      resources.ApplyResources(panelReplicate, "panelReplicate");
      panelReplicate.Location = new System.Drawing.Point(10, 152);
      panelReplicate.Size = new System.Drawing.Size(620, 252);
      panelReplicate.Name = "panelReplicate";
      panelReplicate.Visible = false;
      // 
      // replicateResultBox
      // 
      replicateResultBox.BackColor = Color.Transparent;
      resources.ApplyResources(replicateResultBox, "replicateResultBox");
      replicateResultBox.Size = new System.Drawing.Size(620, 252);
      replicateResultBox.Name = "replicateResultBox";
      // 
      // panelGraph
      // 
      panelGraph.BackColor = Color.Transparent;
      panelGraph.Controls.Add(chart);
      resources.ApplyResources(panelGraph, "panelGraph");
      panelGraph.Location = new System.Drawing.Point(10, 152);
      panelGraph.Size = new System.Drawing.Size(620, 252);
      panelGraph.Name = "panelGraph";
      panelGraph.Visible = false;
      // 
      // chart
      // 
      resources.ApplyResources(chart, "chart");
      chart.Size = new System.Drawing.Size(620, 252);
      chart.Name = "chart";
      // 
      // pairTemperature
      // 
      pairTemperature.BackColor = Color.Transparent;
      pairTemperature.BoldLabelColor = Color.Black;
      pairTemperature.BoldSplitPercent = 55d;
      pairTemperature.BoldText = "Temperature:";
      resources.ApplyResources(pairTemperature, "pairTemperature");
      pairTemperature.Location = new System.Drawing.Point(10, 123);
      pairTemperature.Size = new System.Drawing.Size(300, 26);
      pairTemperature.Name = "pairTemperature";
      pairTemperature.NormalLabelColor = Color.Black;
      pairTemperature.NormalText = "!Temp!";
      // 
      // pairDuration
      // 
      pairDuration.BackColor = Color.Transparent;
      pairDuration.BoldLabelColor = Color.Black;
      pairDuration.BoldSplitPercent = 55d;
      pairDuration.BoldText = "Duration:";
      resources.ApplyResources(pairDuration, "pairDuration");
      pairDuration.Location = new System.Drawing.Point(330, 123);
      pairDuration.Size = new System.Drawing.Size(300, 26);
      pairDuration.Name = "pairDuration";
      pairDuration.NormalLabelColor = Color.Black;
      pairDuration.NormalText = "!3 min 15 s!";
      // 
      // pairsSolution
      // 
      pairsSolution.BackColor = Color.Transparent;
      pairsSolution.BoldLabelColor = Color.Black;
      pairsSolution.BoldSplitPercent = 20d;
      pairsSolution.BoldText = "!Solution Desc!:";
      pairsSolution.BoldTextFont = ToutatisFont.Bold;
      resources.ApplyResources(pairsSolution, "pairsSolution");
      pairsSolution.Location = new System.Drawing.Point(10, 71);
      pairsSolution.Size = new System.Drawing.Size(620, 26);
      pairsSolution.Name = "pairsSolution";
      pairsSolution.NormalLabelColor = Color.Black;
      pairsSolution.NormalText = "!Solution!";
      pairsSolution.RegularTextFont = ToutatisFont.Regular;
      // 
      // pairsOperator
      // 
      pairsOperator.BackColor = Color.Transparent;
      pairsOperator.BoldLabelColor = Color.Black;
      pairsOperator.BoldSplitPercent = 40d;
      pairsOperator.BoldTextFont = ToutatisFont.Bold;
      resources.ApplyResources(pairsOperator, "pairsOperator");
      pairsOperator.Location = new System.Drawing.Point(10, 45);
      pairsOperator.Size = new System.Drawing.Size(620, 26);
      pairsOperator.Name = "pairsOperator";
      pairsOperator.NormalLabelColor = Color.Black;
      pairsOperator.NormalText = "!Operator!";
      pairsOperator.RegularTextFont = ToutatisFont.Regular;
      // 
      // virtualScreenIndicators
      // 
      virtualScreenIndicators.BackColor = Color.Transparent;
      resources.ApplyResources(virtualScreenIndicators, "virtualScreenIndicators");
      virtualScreenIndicators.Location = new System.Drawing.Point(270, 410);
      virtualScreenIndicators.Size = new System.Drawing.Size(100, 20);
      virtualScreenIndicators.Name = "virtualScreenIndicators";
      virtualScreenIndicators.NumberOfBullets = 2;
      virtualScreenIndicators.SelectedBullet = 0;
      virtualScreenIndicators.SelectionChanged += virtualScreenIndicators_SelectionChanged;
      // 
      // pairsBlank
      // 
      pairsBlank.BackColor = Color.Transparent;
      pairsBlank.BoldLabelColor = Color.Black;
      pairsBlank.BoldSplitPercent = 30d;
      pairsBlank.BoldText = "Blank:";
      pairsBlank.BoldTextFont = ToutatisFont.Bold;
      resources.ApplyResources(pairsBlank, "pairsBlank");
      pairsBlank.Location = new System.Drawing.Point(10, 97);
      pairsBlank.Size = new System.Drawing.Size(620, 26);
      pairsBlank.Name = "pairsBlank";
      pairsBlank.Visible = false;
      pairsBlank.NormalLabelColor = Color.Black;
      pairsBlank.NormalText = "!Blank!";
      pairsBlank.RegularTextFont = ToutatisFont.Regular;
      // 
      // lblTitrationMethodName
      // 
      lblTitrationMethodName.AutoSize = false;
      lblTitrationMethodName.BackColor = Color.Transparent;
      lblTitrationMethodName.BorderColor = SystemColors.WindowText;
      lblTitrationMethodName.BorderThickness = -1;
      lblTitrationMethodName.CornerRadius = 0;
      lblTitrationMethodName.ForeColor = Color.Black;
      resources.ApplyResources(lblTitrationMethodName, "lblTitrationMethodName");
      lblTitrationMethodName.Location = new System.Drawing.Point(10, 408);
      lblTitrationMethodName.Size = new System.Drawing.Size(250, 25);
      lblTitrationMethodName.Name = "lblTitrationMethodName";
      lblTitrationMethodName.TextFont = ToutatisFont.Regular;
      lblTitrationMethodName.WordWrap = true;
      // 
      // RunApplicationResultView
      // 
      AutoScaleDimensions = new SizeF(96f, 96f);
      AutoScaleMode = AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      Controls.Add(lblTitrationMethodName);
      Controls.Add(panelGraph);
      Controls.Add(pairsBlank);
      Controls.Add(virtualScreenIndicators);
      Controls.Add(panelReplicate);
      Controls.Add(pairsSolution);
      Controls.Add(panelResult);
      Controls.Add(pairDuration);
      Controls.Add(pairTemperature);
      Controls.Add(pairsOperator);
      Name = "RunApplicationResultView";
      Controls.SetChildIndex(pairsOperator, 0);
      Controls.SetChildIndex(pairTemperature, 0);
      Controls.SetChildIndex(pairDuration, 0);
      Controls.SetChildIndex(panelResult, 0);
      Controls.SetChildIndex(pairsSolution, 0);
      Controls.SetChildIndex(panelReplicate, 0);
      Controls.SetChildIndex(virtualScreenIndicators, 0);
      Controls.SetChildIndex(pairsBlank, 0);
      Controls.SetChildIndex(panelGraph, 0);
      Controls.SetChildIndex(lblTitrationMethodName, 0);
      panelResult.ResumeLayout(false);
      panelReplicate.ResumeLayout(false);
      panelGraph.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
