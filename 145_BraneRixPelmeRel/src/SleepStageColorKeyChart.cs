/*
 * Shows a sleep-stage color key together with total sleep time and sleep efficiency as a WinForms
 * user control. UpdateInfo stores the caller's sequences, turns the stage percentages into
 * fractions of their sum, then calls UpdateFields to rewrite every label. The designer layout
 * stacks the time row, the efficiency row and four stage labels top-down in one flow panel. The
 * stage labels stay hidden until data arrives. UpdateFields reads both parameter data objects, so
 * they must be set before it runs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;

namespace BraneRix.PelmeRel
{
    public class SleepStageColorKeyChart : UserControl
    {
        /// <summary>
        /// Parallel lists: index i in names, fractions and colors describes the same stage.
        /// </summary>
        private List<string> _stageNames;
        private List<double> _stagePercentages;
        private List<Color> _stageColors;

        private readonly Font _textFont;
        private readonly Font _resultsFont;
        private const string Seperator = ":";

        private readonly ToolTip _toolTip;
        private SleepEfficiencyParameterData _sleepEfficiencyParameterData;
        private SleepDurationParameterData _sleepDurationParameterData;

        /// <summary>
        /// Designer stage labels in display order; stage i goes to label i, so at most four stages
        /// can be shown.
        /// </summary>
        private readonly List<ColorKeyLabel> _stageLabels;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Class constructor
        /// </summary>
        public SleepStageColorKeyChart()
        {
            InitializeComponent();
            _toolTip = new ToolTip();

            _textFont = Fonts.Tahoma.Regular.Px12;
            _resultsFont = Fonts.Tahoma.Bold.Px12;

            _stageLabel0.Visible = _stageLabel1.Visible =
                _stageLabel2.Visible = _stageLabel3.Visible = false;

            _stageLabels = new List<ColorKeyLabel> { _stageLabel0, _stageLabel1, _stageLabel2, _stageLabel3 };
            foreach (var label in _stageLabels)
            {
                label.Visible = false;
            }
        }

        /// <summary>
        /// set the parameter list value 
        /// </summary>
        public void UpdateInfo(IEnumerable<string> stageNames, IEnumerable<double> stagePercentages, IEnumerable<Color> stageColors,
            SleepEfficiencyParameterData sleepEfficiencyParameterData, SleepDurationParameterData sleepDurationParameterData)
        {
            _stageNames = stageNames?.ToList();
            // Reuses the caller's array or materializes the sequence once, so the sum and the
            // projection below read the same values.
            var percentages = stagePercentages as double[] ?? stagePercentages.ToArray();
            // Each value is divided by the total, e.g. 30, 50, 20 become 0.3, 0.5, 0.2. If every
            // value is zero, each result is 0/0 = NaN, and UpdateFields then shows no stage label.
            _stagePercentages = percentages?.Select(sp => sp / percentages.Sum()).ToList();
            _stageColors = stageColors?.ToList();

            _sleepEfficiencyParameterData = sleepEfficiencyParameterData;
            _sleepDurationParameterData = sleepDurationParameterData;

            UpdateFields();
        }

        /// <summary>
        /// update the view/value of all fields
        /// </summary>
        private void UpdateFields()
        {
            // Hides every stage first so a label left visible by an earlier call with more stages
            // does not linger.
            foreach (var stageLabel in _stageLabels) { stageLabel.Visible = false; }

            if (_stagePercentages != null && _stagePercentages.Count > 0)
            {
                if (_stagePercentages.Any(x => !double.IsNaN(x)))
                {
                    // Stops at the label count, so extra stages are ignored; names and colors need
                    // an entry at each shown index.
                    for (var i = 0; i < _stagePercentages.Count && i < _stageLabels.Count; ++i)
                    {
                        if (!double.IsNaN(_stagePercentages[i]))
                        {
                            // The fraction is scaled to a percentage with one decimal, so 0.3
                            // appears as the stage name followed by "30.0%".
                            _stageLabels[i].Label = string.Format("{0}: {1:0.0}%", _stageNames[i], 100 * _stagePercentages[i]);
                            _stageLabels[i].ColorKey = _stageColors[i];
                            _stageLabels[i].Visible = true;
                        }
                    }
                }
            }

            _sleepEfficiencyLabel.Font = _textFont;
            // The caption comes from the parameter data plus the colon separator; its tooltip
            // shows the parameter description.
            _sleepEfficiencyLabel.Text = _sleepEfficiencyParameterData.Label + Seperator;
            _sleepEfficiencyLabel.Visible = true;
            _toolTip.SetToolTip(_sleepEfficiencyLabel, _sleepEfficiencyParameterData.Description);

            _totalSleepLabel.Font = _textFont;
            _totalSleepLabel.Text = _sleepDurationParameterData.Label + Seperator;
            _totalSleepLabel.Visible = true;
            _toolTip.SetToolTip(_totalSleepLabel, _sleepDurationParameterData.Description);

            _sleepEfficiencyValueLabel.Font = _resultsFont;
            // A NaN efficiency is shown as "0.0%". Other values are printed as given, without
            // scaling, so 87.24 appears as "87.2%".
            _sleepEfficiencyValueLabel.Text = double.IsNaN(_sleepEfficiencyParameterData.Value)
                ? string.Format("{0:0.0}%", 0d)
                : string.Format("{0:0.0}%", _sleepEfficiencyParameterData.Value);
            _sleepEfficiencyValueLabel.Visible = true;
            _toolTip.SetToolTip(_sleepEfficiencyValueLabel, _sleepEfficiencyParameterData.Description);

            _totalSleepTimeValue.Font = _resultsFont;
            // Uses the TimeSpan hours and minutes fields, e.g. 7 h 5 min gives "07:05". Whole days
            // are not printed, so 25 hours shows as "01:00".
            _totalSleepTimeValue.Text = _sleepDurationParameterData.Duration.ToString(@"hh\:mm");
            _totalSleepTimeValue.Visible = true;
            _toolTip.SetToolTip(_totalSleepTimeValue, _sleepDurationParameterData.Description);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer container; base disposal then releases
            // the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._sleepTimePanel = new System.Windows.Forms.FlowLayoutPanel();
            this._totalSleepLabel = new System.Windows.Forms.Label();
            this._totalSleepTimeValue = new System.Windows.Forms.Label();
            this._efficiencyPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._sleepEfficiencyLabel = new System.Windows.Forms.Label();
            this._sleepEfficiencyValueLabel = new System.Windows.Forms.Label();
            this._stageLabel0 = new BraneRix.UI.Forms.Controls.ColorKeyLabel();
            this._stageLabel1 = new BraneRix.UI.Forms.Controls.ColorKeyLabel();
            this._stageLabel2 = new BraneRix.UI.Forms.Controls.ColorKeyLabel();
            this._stageLabel3 = new BraneRix.UI.Forms.Controls.ColorKeyLabel();
            this.flowLayoutPanel1.SuspendLayout();
            this._sleepTimePanel.SuspendLayout();
            this._efficiencyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this._sleepTimePanel);
            this.flowLayoutPanel1.Controls.Add(this._efficiencyPanel);
            this.flowLayoutPanel1.Controls.Add(this._stageLabel0);
            this.flowLayoutPanel1.Controls.Add(this._stageLabel1);
            this.flowLayoutPanel1.Controls.Add(this._stageLabel2);
            this.flowLayoutPanel1.Controls.Add(this._stageLabel3);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(156, 105);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // _sleepTimePanel
            // 
            this._sleepTimePanel.AutoSize = true;
            this._sleepTimePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._sleepTimePanel.Controls.Add(this._totalSleepLabel);
            this._sleepTimePanel.Controls.Add(this._totalSleepTimeValue);
            this._sleepTimePanel.Location = new System.Drawing.Point(0, 0);
            this._sleepTimePanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this._sleepTimePanel.Name = "_sleepTimePanel";
            this._sleepTimePanel.Size = new System.Drawing.Size(147, 13);
            this._sleepTimePanel.TabIndex = 12;
            // 
            // _totalSleepLabel
            // 
            this._totalSleepLabel.AutoSize = true;
            this._totalSleepLabel.Location = new System.Drawing.Point(0, 0);
            this._totalSleepLabel.Margin = new System.Windows.Forms.Padding(0);
            this._totalSleepLabel.Name = "_totalSleepLabel";
            this._totalSleepLabel.Size = new System.Drawing.Size(87, 13);
            this._totalSleepLabel.TabIndex = 1;
            this._totalSleepLabel.Text = "Total Sleep Time";
            this._totalSleepLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._totalSleepLabel.Visible = false;
            // 
            // _totalSleepTimeValue
            // 
            this._totalSleepTimeValue.AutoSize = true;
            this._totalSleepTimeValue.Location = new System.Drawing.Point(87, 0);
            this._totalSleepTimeValue.Margin = new System.Windows.Forms.Padding(0);
            this._totalSleepTimeValue.Name = "_totalSleepTimeValue";
            this._totalSleepTimeValue.Size = new System.Drawing.Size(60, 13);
            this._totalSleepTimeValue.TabIndex = 3;
            this._totalSleepTimeValue.Text = "Sleep Time";
            this._totalSleepTimeValue.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._totalSleepTimeValue.Visible = false;
            // 
            // _efficiencyPanel
            // 
            this._efficiencyPanel.AutoSize = true;
            this._efficiencyPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._efficiencyPanel.Controls.Add(this._sleepEfficiencyLabel);
            this._efficiencyPanel.Controls.Add(this._sleepEfficiencyValueLabel);
            this._efficiencyPanel.Location = new System.Drawing.Point(0, 16);
            this._efficiencyPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 11);
            this._efficiencyPanel.Name = "_efficiencyPanel";
            this._efficiencyPanel.Size = new System.Drawing.Size(129, 14);
            this._efficiencyPanel.TabIndex = 13;
            // 
            // _sleepEfficiencyLabel
            // 
            this._sleepEfficiencyLabel.AutoSize = true;
            this._sleepEfficiencyLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._sleepEfficiencyLabel.Location = new System.Drawing.Point(0, 0);
            this._sleepEfficiencyLabel.Margin = new System.Windows.Forms.Padding(0);
            this._sleepEfficiencyLabel.Name = "_sleepEfficiencyLabel";
            this._sleepEfficiencyLabel.Size = new System.Drawing.Size(84, 14);
            this._sleepEfficiencyLabel.TabIndex = 2;
            this._sleepEfficiencyLabel.Text = "Sleep Effiency";
            this._sleepEfficiencyLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._sleepEfficiencyLabel.Visible = false;
            // 
            // _sleepEfficiencyValueLabel
            // 
            this._sleepEfficiencyValueLabel.AutoSize = true;
            this._sleepEfficiencyValueLabel.Location = new System.Drawing.Point(84, 0);
            this._sleepEfficiencyValueLabel.Margin = new System.Windows.Forms.Padding(0);
            this._sleepEfficiencyValueLabel.Name = "_sleepEfficiencyValueLabel";
            this._sleepEfficiencyValueLabel.Size = new System.Drawing.Size(45, 13);
            this._sleepEfficiencyValueLabel.TabIndex = 4;
            this._sleepEfficiencyValueLabel.Text = "Effiency";
            this._sleepEfficiencyValueLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._sleepEfficiencyValueLabel.Visible = false;
            // 
            // _stageLabel0
            // 
            this._stageLabel0.ColorKey = System.Drawing.Color.Transparent;
            this._stageLabel0.Font = new System.Drawing.Font("Tahoma", 14F);
            this._stageLabel0.Label = "REM";
            this._stageLabel0.Location = new System.Drawing.Point(0, 41);
            this._stageLabel0.Margin = new System.Windows.Forms.Padding(0);
            this._stageLabel0.Name = "_stageLabel0";
            this._stageLabel0.Size = new System.Drawing.Size(156, 16);
            this._stageLabel0.TabIndex = 5;
            // 
            // _stageLabel1
            // 
            this._stageLabel1.ColorKey = System.Drawing.Color.Transparent;
            this._stageLabel1.Label = "N1";
            this._stageLabel1.Location = new System.Drawing.Point(0, 57);
            this._stageLabel1.Margin = new System.Windows.Forms.Padding(0);
            this._stageLabel1.Name = "_stageLabel1";
            this._stageLabel1.Size = new System.Drawing.Size(156, 16);
            this._stageLabel1.TabIndex = 6;
            // 
            // _stageLabel2
            // 
            this._stageLabel2.ColorKey = System.Drawing.Color.Transparent;
            this._stageLabel2.Label = "N2";
            this._stageLabel2.Location = new System.Drawing.Point(0, 73);
            this._stageLabel2.Margin = new System.Windows.Forms.Padding(0);
            this._stageLabel2.Name = "_stageLabel2";
            this._stageLabel2.Size = new System.Drawing.Size(156, 16);
            this._stageLabel2.TabIndex = 7;
            // 
            // _stageLabel3
            // 
            this._stageLabel3.ColorKey = System.Drawing.Color.Transparent;
            this._stageLabel3.Label = "N3";
            this._stageLabel3.Location = new System.Drawing.Point(0, 89);
            this._stageLabel3.Margin = new System.Windows.Forms.Padding(0);
            this._stageLabel3.Name = "_stageLabel3";
            this._stageLabel3.Size = new System.Drawing.Size(156, 16);
            this._stageLabel3.TabIndex = 8;
            // 
            // SleepStageColorKeyChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "SleepStageColorKeyChart";
            this.Size = new System.Drawing.Size(156, 105);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._sleepTimePanel.ResumeLayout(false);
            this._sleepTimePanel.PerformLayout();
            this._efficiencyPanel.ResumeLayout(false);
            this._efficiencyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ColorKeyLabel _stageLabel0;
        private ColorKeyLabel _stageLabel1;
        private ColorKeyLabel _stageLabel2;
        private ColorKeyLabel _stageLabel3;

        #endregion

        /// <summary>
        /// Caption and value labels for the two summary rows, each pair held in its own flow panel.
        /// </summary>
        private Label _totalSleepLabel;
        private Label _sleepEfficiencyLabel;
        private Label _totalSleepTimeValue;
        private Label _sleepEfficiencyValueLabel;
        private FlowLayoutPanel _sleepTimePanel;
        private FlowLayoutPanel _efficiencyPanel;
    }
}
