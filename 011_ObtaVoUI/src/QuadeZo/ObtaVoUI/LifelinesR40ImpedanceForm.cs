using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Models;
using Lorvitor.ComponentModel;

namespace QuadeZo.ObtaVoUI
{
    /// <summary>
    /// Lists per-channel impedances against a chosen limit. The combo works in kilo-ohms and the
    /// model takes ohms.
    /// </summary>
    public class LifelinesR40ImpedanceForm : Form
    {
        private readonly IImpedanceModel _impedanceModel;
        /// <summary>
        /// Limits are in kilo-ohms. The default of 10 must stay in this list, because its index
        /// selects the initial combo entry.
        /// </summary>
        private static readonly List<int> ImpedanceCriterias = new List<int> { 2, 5, 10, 20, 50 };
        private int impedanceCriteria = 10;

        public LifelinesR40ImpedanceForm(IImpedanceModel impedanceModel)
        {
            _impedanceModel = impedanceModel;

            _impedanceModel.ImpedanceMeasurementComplete+=HandleImpedanceMeasurementComplete;

            InitializeComponent();
            InitializeSensorList();
            InitConnectorWidth();
        }

        private void InitializeSensorList()
        {
            var impedanceValues = ImpedanceCriterias.Select(i => i.ToString()).ToArray();
            // IndexOf(10) gives 2. Selecting an entry raises HandleImpedanceCriteriaChanged, which
            // already sends the limit to the model.
            var index = ImpedanceCriterias.IndexOf(10);

            _comboImpedanceCriteria.DataSource = impedanceValues;
            _comboImpedanceCriteria.SelectedIndex = index;
            // The default of 10 kΩ is sent as 10000 Ω.
            _impedanceModel.ImpedanceCriteria = impedanceCriteria * 1000;
        }

        private void InitConnectorWidth()
        {
            // Fixed splitters keep the list, combo and Close button at their designed sizes.
            _splitContent.IsSplitterFixed = true;
            _splitControls.IsSplitterFixed = true;
        }

        #region Event handlers
        private void HandleImpedanceMeasurementComplete(object sender, List<ImpedanceValue> impedanceValues)
        {
            UpdateImpedanceValues(impedanceValues);
        }
        /// <summary>
        /// Measurements may arrive off the UI thread. BeginInvoke queues the update without
        /// blocking the caller.
        /// </summary>
        private void UpdateImpedanceValues(List<ImpedanceValue> measurementValues)
        {
            Action doUpdate = () =>
            {
                var sensorValues = measurementValues.Select(SensorValueToSensorView).ToList();
                _sensorList.Update(sensorValues);
            };
            if (InvokeRequired)
            {
                BeginInvoke(doUpdate);
            }
            else
            {
                doUpdate();
            }
        }

        private void HandleImpedanceCriteriaChanged(object sender, EventArgs e)
        {
            // The DropDownList style limits the choice to listed entries, so the index maps
            // straight into ImpedanceCriterias.
            var criteriaIndex = _comboImpedanceCriteria.SelectedIndex;
            var criteriaValue = ImpedanceCriterias[criteriaIndex];
            _impedanceModel.ImpedanceCriteria = criteriaValue*1000;
            impedanceCriteria = criteriaValue;
        }

        private void HandleCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            // Detach from the model, which the form does not own, so later measurements no longer
            // reach this form.
            _impedanceModel.ImpedanceMeasurementComplete -= HandleImpedanceMeasurementComplete;
            _sensorList.Dispose();
        }

        private static SensorView SensorValueToSensorView(ImpedanceValue impedanceValue)
        {
            var sensor = new SensorView();
            sensor.ImpetanceChanged += (o, i) => { };
            sensor.ImpedanceSignalset += (o, i) => { };
            sensor.UpdateNeeded += (o, i) => { };
            sensor.Label = impedanceValue.Label.Trim();
            sensor.Impedance = impedanceValue.Value;
            sensor.IsUnipolar = true;
            sensor.ChannelNo = impedanceValue.ChannelNumber;

            return sensor;
        }
        #endregion Event handlers

        #region Windows forms
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private BraneRix.UI.Core.ImpedanceList _sensorList;
        private System.Windows.Forms.SplitContainer _splitContent;
        private System.Windows.Forms.SplitContainer _splitControls;
        private System.Windows.Forms.ComboBox _comboImpedanceCriteria;
        private System.Windows.Forms.Button _btnClose;

        private void InitializeComponent()
        {
            _splitContent = new System.Windows.Forms.SplitContainer();
            _sensorList = new BraneRix.UI.Core.ImpedanceList();
            this._splitControls = new System.Windows.Forms.SplitContainer();
            this._comboImpedanceCriteria = new System.Windows.Forms.ComboBox();
            this._btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(_splitContent)).BeginInit();
            _splitContent.Panel1.SuspendLayout();
            _splitContent.Panel2.SuspendLayout();
            _splitContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_sensorList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._splitControls)).BeginInit();
            this._splitControls.Panel1.SuspendLayout();
            this._splitControls.Panel2.SuspendLayout();
            this._splitControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContent
            // 
            this._splitContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContent.Location = new System.Drawing.Point(0, 0);
            this._splitContent.Name = "_splitContent";
            this._splitContent.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContent.Panel1
            // 
            this._splitContent.Panel1.Controls.Add(this._sensorList);
            // 
            // _splitContent.Panel2
            // 
            this._splitContent.Panel2.Controls.Add(this._splitControls);
            this._splitContent.Size = new System.Drawing.Size(304, 521);
            this._splitContent.SplitterDistance = 490;
            this._splitContent.TabIndex = 1;
            // 
            // _sensorList
            // 
            this._sensorList.AllowUserToResizeColumns = false;
            this._sensorList.AllowUserToResizeRows = false;
            this._sensorList.BackgroundColor = System.Drawing.Color.White;
            this._sensorList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._sensorList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._sensorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._sensorList.Location = new System.Drawing.Point(0, 0);
            this._sensorList.Margin = new System.Windows.Forms.Padding(0);
            this._sensorList.Name = "_sensorList";
            this._sensorList.ReadOnly = true;
            this._sensorList.RowHeadersVisible = false;
            this._sensorList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._sensorList.Size = new System.Drawing.Size(304, 490);
            this._sensorList.TabIndex = 0;
            // 
            // _splitControls
            // 
            this._splitControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitControls.Location = new System.Drawing.Point(0, 0);
            this._splitControls.Name = "_splitControls";
            // 
            // _splitControls.Panel1
            // 
            this._splitControls.Panel1.Controls.Add(this._comboImpedanceCriteria);
            this._splitControls.Panel1.Padding = new System.Windows.Forms.Padding(10, 2, 10, 0);
            // 
            // _splitControls.Panel2
            // 
            this._splitControls.Panel2.Controls.Add(this._btnClose);
            this._splitControls.Size = new System.Drawing.Size(304, 27);
            this._splitControls.SplitterDistance = 77;
            this._splitControls.SplitterWidth = 3;
            this._splitControls.TabIndex = 0;
            // 
            // _comboImpedanceCriteria
            // 
            this._comboImpedanceCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this._comboImpedanceCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboImpedanceCriteria.FormattingEnabled = true;
            this._comboImpedanceCriteria.Location = new System.Drawing.Point(10, 2);
            this._comboImpedanceCriteria.Name = "_comboImpedanceCriteria";
            this._comboImpedanceCriteria.Size = new System.Drawing.Size(57, 21);
            this._comboImpedanceCriteria.TabIndex = 0;
            this._comboImpedanceCriteria.SelectedIndexChanged += new System.EventHandler(HandleImpedanceCriteriaChanged);
            // 
            // _btnClose
            // 
            this._btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this._btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnClose.Location = new System.Drawing.Point(0, 0);
            this._btnClose.Name = "btnCancel";
            this._btnClose.Size = new System.Drawing.Size(224, 27);
            this._btnClose.TabIndex = 0;
            this._btnClose.Text = "Close";
            this._btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(HandleCloseClick);
            // 
            // LifelinesR40ImpedanceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 521);
            this.Controls.Add(this._splitContent);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(320, 700);
            this.MinimumSize = new System.Drawing.Size(320, 450);
            this.Name = "LifelinesR40ImpedanceForm";
            this.ShowIcon = false;
            this.Text = "Impedance Check";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this._splitContent.Panel1.ResumeLayout(false);
            this._splitContent.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContent)).EndInit();
            this._splitContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._sensorList)).EndInit();
            this._splitControls.Panel1.ResumeLayout(false);
            this._splitControls.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitControls)).EndInit();
            this._splitControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion Windows Form Designer generated code
    }
}
