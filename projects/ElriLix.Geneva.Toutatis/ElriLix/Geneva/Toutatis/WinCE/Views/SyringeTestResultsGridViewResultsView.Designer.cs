using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    partial class SyringeTestResultsGridViewResultsView
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SyringeTestResultsGridViewResultsView));
            this.gridResults = new Grid();
            this.pairFilter = new Pairs();
            this.virtualScreenIndicators = new VirtualScreenIndicators();
            this.panelResults = new Panel();
            this._panelGraph = new Panel();
            this.pairResult = new Pairs();
            this.chart = new XYChart();
            this.panelResults.SuspendLayout();
            this._panelGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridResults
            // 
            this.gridResults.ActiveColumnIndex = -1;
            this.gridResults.BackColor = Color.Transparent;
            this.gridResults.GridBorderColor = Color.Black;
            resources.ApplyResources(this.gridResults, "gridResults");
            this.gridResults.Size = new System.Drawing.Size(620, 325);
            this.gridResults.Name = "gridResults";
            this.gridResults.SelectionBackColor = Color.FromArgb(0, 102, 204);
            this.gridResults.SelectionForeColor = Color.White;
            this.gridResults.TextFont = ToutatisFont.Normal;
            this.gridResults.TopmostRowIndex = -1;
            this.gridResults.SelectionChanged += new EventHandler(this.smartGridResults_SelectionChanged);
            // 
            // pairFilter
            // 
            this.pairFilter.BackColor = Color.Transparent;
            this.pairFilter.BoldLabelColor = Color.Black;
            this.pairFilter.BoldSplitPercent = 15d;
            this.pairFilter.BoldText = "Filter:";
            resources.ApplyResources(this.pairFilter, "pairFilter");
            this.pairFilter.Location = new System.Drawing.Point(10, 45);
            this.pairFilter.Size = new System.Drawing.Size(620, 30);
            this.pairFilter.Name = "pairFilter";
            this.pairFilter.NormalLabelColor = Color.Black;
            this.pairFilter.NormalText = "!Filter!";
            // 
            // virtualScreenIndicators
            // 
            this.virtualScreenIndicators.BackColor = Color.Transparent;
            resources.ApplyResources(this.virtualScreenIndicators, "virtualScreenIndicators");
            this.virtualScreenIndicators.Location = new System.Drawing.Point(270, 410);
            this.virtualScreenIndicators.Size = new System.Drawing.Size(100, 20);
            this.virtualScreenIndicators.Name = "virtualScreenIndicators";
            this.virtualScreenIndicators.NumberOfBullets = 2;
            this.virtualScreenIndicators.SelectedBullet = 0;
            // 
            // panelResults
            // 
            this.panelResults.BackColor = Color.Transparent;
            this.panelResults.Controls.Add(this.gridResults);
            resources.ApplyResources(this.panelResults, "panelResults");
            this.panelResults.Location = new System.Drawing.Point(10, 80);
            this.panelResults.Size = new System.Drawing.Size(620, 325);
            this.panelResults.Name = "panelResults";
            // 
            // _panelGraph
            // 
            this._panelGraph.BackColor = Color.Transparent;
            this._panelGraph.Controls.Add(this.pairResult);
            this._panelGraph.Controls.Add(this.chart);
            resources.ApplyResources(this._panelGraph, "_panelGraph");
            this._panelGraph.Location = new System.Drawing.Point(10, 80);
            this._panelGraph.Size = new System.Drawing.Size(620, 325);
            this._panelGraph.Name = "_panelGraph";
            this._panelGraph.Visible = false;
            // 
            // pairResult
            // 
            this.pairResult.BackColor = Color.Transparent;
            this.pairResult.BoldLabelColor = Color.Black;
            this.pairResult.BoldSplitPercent = 30d;
            this.pairResult.BoldText = "Result:";
            resources.ApplyResources(this.pairResult, "pairResult");
            this.pairResult.Size = new System.Drawing.Size(620, 28);
            this.pairResult.Name = "pairResult";
            this.pairResult.NormalLabelColor = Color.Black;
            // 
            // chart
            // 
            resources.ApplyResources(this.chart, "chart");
            this.chart.Location = new System.Drawing.Point(0, 30);
            this.chart.Size = new System.Drawing.Size(620, 295);
            this.chart.Name = "chart";
            // 
            // SyringeTestResultsGridViewResultsView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pairFilter);
            this.Controls.Add(this._panelGraph);
            this.Controls.Add(this.virtualScreenIndicators);
            this.Controls.Add(this.panelResults);
            this.Name = "SyringeTestResultsGridViewResultsView";
            this.Controls.SetChildIndex(this.panelResults, 0);
            this.Controls.SetChildIndex(this.virtualScreenIndicators, 0);
            this.Controls.SetChildIndex(this._panelGraph, 0);
            this.Controls.SetChildIndex(this.pairFilter, 0);
            this.panelResults.ResumeLayout(false);
            this._panelGraph.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Grid gridResults;
        private Pairs pairFilter;
        private Panel panelResults;
        private VirtualScreenIndicators virtualScreenIndicators;
        private Panel _panelGraph;
        private Pairs pairResult;
        private XYChart chart;
    }
}
