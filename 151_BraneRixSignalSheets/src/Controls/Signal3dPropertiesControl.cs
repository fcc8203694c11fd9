/*
 * Edits the Z axis range, axis unit, color map and major grid line setting of a 3D signal view.
 * The constructor fills the combo boxes and loads every control from the view. After that, each
 * control's change handler stores its value in a pending field, and the numeric boxes flag bad
 * ranges through the error provider. ApplyChanges writes the pending values back to the view; it
 * runs here when Enter is pressed in either numeric box.
 */
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.SignalSheets.Controls
{
    [DesignTimeVisible(false)]
    public class Signal3DPropertiesControl : System.Windows.Forms.UserControl
    {
        Signal3DFormattingEditor _editor;
        ISignal3DView _signalView;
        /// <summary>
        /// These pending values stay null until their control's change handler runs. ApplyChanges
        /// leaves the matching view setting alone while a value is null.
        /// </summary>
        double? _axisHigh = null;
        double? _axisLow = null;
        int?    _colorMap = null;
        string _axisUnit = null;

        private System.ComponentModel.IContainer components;
        private Label label2;
        private Label label1;
        private Label label3;
        private ComboBox _axisUnitComboBox;
        private Label label4;
        private ComboBox _colorMapsComboBox;
        private NumericTextBox _axisHighTextBox;
        private NumericTextBox _axisLowTextBox;
        private ErrorProvider _errorProvider;
        private CheckBox _enableGridLines;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The grid flag is a plain bool and is written back on every ApplyChanges.
        /// </summary>
        bool _showMajorGrid = true;

        public Signal3DPropertiesControl(Signal3DFormattingEditor editor, ISignal3DView signalView)
        {
            _signalView = signalView;
            _editor = editor;

            InitializeComponent();

            // The order of these entries matters, because the selected index is stored as the
            // view's Colormap number.
            _colorMapsComboBox.Items.Add(Strings.ColorMapBurnout);
            _colorMapsComboBox.Items.Add(Strings.ColorMapHighContrast);
            _colorMapsComboBox.Items.Add(Strings.ColorMapBlackWhite);
            _colorMapsComboBox.Items.Add(Strings.ColorMapWhiteBlack);
            _colorMapsComboBox.Items.Add(Strings.AudioSpectrum);
            _colorMapsComboBox.SelectedIndex = 0;

            _axisUnitComboBox.Items.Add(Strings.Hz);
            _axisUnitComboBox.Items.Add(Strings.CyclesPerSecond);
            _axisUnitComboBox.Items.Add(Strings.Unit_BeatsPerMinute);

            // Setting the controls here fires their change handlers wherever a value changes. The
            // pending fields can therefore hold the view's current values before any edit.
            UpdateUI();
        }

        private void UpdateUI()
        {
            _axisLowTextBox.Text = _signalView.ZAxisLow.ToString();
            _axisHighTextBox.Text = _signalView.ZAxisHigh.ToString();
            _axisUnitComboBox.Text = _signalView.ZAxisUnit;
            _colorMapsComboBox.SelectedIndex = _signalView.Colormap;
            _enableGridLines.Checked = _signalView.ShowMajorGridLines;
            _showMajorGrid = _signalView.ShowMajorGridLines;

            // The color map choice is locked for signals that implement IPowerbandDescriptions.
            if (_signalView.Signal is IPowerbandDescriptions )
            {
                _colorMapsComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Ends that weren't set fall back to the view's current values. The pair is written only
        /// when low is below high and at least one end was set. Example: view range 0..100 with
        /// only _axisLow = 150 gives 150 and 100, so nothing is written. A NaN makes the comparison
        /// false and is skipped the same way. The unit and color map are written only when set; the
        /// grid flag always is.
        /// </summary>
        public void ApplyChanges()
        {
            double low = _axisLow ?? _signalView.ZAxisLow;
            double high = _axisHigh ?? _signalView.ZAxisHigh;
            if ( !(low < high) )
            {
                // A range whose low end is not below its high end is not written.
            }
            else if ( _axisHigh != null )
            {
                if ( _axisLow == null )
                {
                    _signalView.SetZAxisLowHigh(_signalView.ZAxisLow, (double)_axisHigh);
                }
                else
                {
                    _signalView.SetZAxisLowHigh((double)_axisLow, (double)_axisHigh);
                }
            }
            else
            {
                if (_axisLow != null)
                {
                    _signalView.SetZAxisLowHigh((double)_axisLow, _signalView.ZAxisHigh);
                }
            }

            if (_axisUnit != null)
            {
                _signalView.ZAxisUnit = _axisUnit;
            }

            if (_colorMap != null)
            {
                _signalView.Colormap = (int)_colorMap;
            }
            _signalView.ShowMajorGridLines = _showMajorGrid;
        }
    
        private void _colorMapsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _colorMap = _colorMapsComboBox.SelectedIndex;
        }

        double AxisHigh
        {
            get
            {
                // What this returns for unparsable text depends on what TryParseInvariant leaves
                // in its out argument.
                var value = double.NaN;
                DoubleUtils.TryParseInvariant(_axisHighTextBox.Text, out value);
                return value;
            }
        }

        double AxisLow
        {
            get
            {
                var value = double.NaN;
                DoubleUtils.TryParseInvariant(_axisLowTextBox.Text, out value);
                return value;
            }
        }

        /// <summary>
        /// Stores the parsed value even when it is invalid, then shows an error unless it is a
        /// number above the low box's value. Clear removes every error, including one shown on the
        /// low box.
        /// </summary>
        private void _axisHighTextBox_TextChanged(object sender, EventArgs e)
        {
            _axisHigh = AxisHigh;
            if (!double.IsNaN((double)_axisHigh) && _axisHigh > AxisLow)
            {
                _errorProvider.Clear();
            }
            else
                _errorProvider.SetError(_axisHighTextBox, Strings.ErrorValueHighisLessThanLow);
        }

        /// <summary>
        /// Mirrors the high box check: an error shows unless the value is a number below the high
        /// box's value.
        /// </summary>
        private void _axisLowTextBox_TextChanged(object sender, EventArgs e)
        {
            _axisLow = AxisLow;
            if (!double.IsNaN((double)_axisLow) && _axisLow < AxisHigh)
            {
                _errorProvider.Clear();
            }
            else
                _errorProvider.SetError(_axisLowTextBox, Strings.ErrorLowIsHigherThanHigh);
        }

        private void _axisUnitComboBox_TextChanged(object sender, EventArgs e)
        {
            _axisUnit = _axisUnitComboBox.Text;
        }

        /// <summary>
        /// Enter in either numeric box applies all pending changes at once.
        /// </summary>
        private void OnEditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                ApplyChanges();
        }

        /// <summary>
        /// Marks the Enter character as handled so the box does not process it further.
        /// </summary>
        private void OnEditKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
                e.Handled = true;
        }

        private void _enableGridLines_CheckedChanged(object sender, EventArgs e)
        {
            _showMajorGrid = _enableGridLines.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Signal3DPropertiesControl));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._axisUnitComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this._colorMapsComboBox = new System.Windows.Forms.ComboBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._axisLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._axisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._enableGridLines = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _axisUnitComboBox
            // 
            resources.ApplyResources(this._axisUnitComboBox, "_axisUnitComboBox");
            this._axisUnitComboBox.FormattingEnabled = true;
            this._axisUnitComboBox.Name = "_axisUnitComboBox";
            this._axisUnitComboBox.TextChanged += new System.EventHandler(this._axisUnitComboBox_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // _colorMapsComboBox
            // 
            this._colorMapsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._colorMapsComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._colorMapsComboBox, "_colorMapsComboBox");
            this._colorMapsComboBox.Name = "_colorMapsComboBox";
            this._colorMapsComboBox.SelectedIndexChanged += new System.EventHandler(this._colorMapsComboBox_SelectedIndexChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _axisLowTextBox
            // 
            resources.ApplyResources(this._axisLowTextBox, "_axisLowTextBox");
            this._axisLowTextBox.Name = "_axisLowTextBox";
            this._axisLowTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
            this._axisLowTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnEditKeyPress);
            this._axisLowTextBox.TextChanged += new System.EventHandler(this._axisLowTextBox_TextChanged);
            // 
            // _axisHighTextBox
            // 
            resources.ApplyResources(this._axisHighTextBox, "_axisHighTextBox");
            this._axisHighTextBox.Name = "_axisHighTextBox";
            this._axisHighTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
            this._axisHighTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnEditKeyPress);
            this._axisHighTextBox.TextChanged += new System.EventHandler(this._axisHighTextBox_TextChanged);
            // 
            // _enableGridLines
            // 
            resources.ApplyResources(this._enableGridLines, "_enableGridLines");
            this._enableGridLines.Name = "_enableGridLines";
            this._enableGridLines.UseVisualStyleBackColor = true;
            this._enableGridLines.CheckedChanged += new System.EventHandler(this._enableGridLines_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._axisLowTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._axisUnitComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._axisHighTextBox, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // Signal3DPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._enableGridLines);
            this.Controls.Add(this._colorMapsComboBox);
            this.Controls.Add(this.label4);
            this.Name = "Signal3DPropertiesControl";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
