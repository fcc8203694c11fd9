/*
 * A settings control shared by the epoch-based signals that lets the user pick an epoch duration.
 * It pushes that duration into every edited signal that is an IEpochSignal. The host hands in
 * signals and options through the write-only IDerivedSignalEditor setters. On Load the control
 * enables or locks its inputs, shows an optional description and calls Initialize to fill the
 * combo box. A valid duration typed into the combo box is applied to the signals during
 * validation, and Apply is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    // Inherits from UserControl so that the controls can be used in a plugin
    [DesignTimeVisible(false)]
    public class GeneralEpochSignalEditor : UserControl, IDerivedSignalEditor
    {
        private ISignal[] _signals;
        /// <summary>
        /// Starts at the default epoch length in seconds from the component-model settings; the
        /// host or user input replaces it.
        /// </summary>
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(ComponentModel.Constants.Settings.DefaultEpochDuration);
        /// <summary>
        /// Only shown in the check box; setting it re-applies the current duration to the signals.
        /// </summary>
        private bool _synchronizeEpochs = true;
        /// <summary>
        /// When true, Load disables both inputs and Initialize keeps the stored duration instead of
        /// reading it from the first signal.
        /// </summary>
        private bool _isFixedEpochDuration;
        private string _description = string.Empty;

        #region ctors

        public GeneralEpochSignalEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A non-empty description is shown in a label when the control loads.
        /// </summary>
        public GeneralEpochSignalEditor(string description)
            : this()
        {
            _description = description;
        }

        #endregion


        #region IDerivedSignalEditor Members

        public void Apply()
        {
        }

        /// <summary>
        /// Setting the duration writes it to the signals at once, not only to this control.
        /// </summary>
        public TimeSpan EpochDuration
        {
            set
            {
                _epochDuration = value;
                SetEpochDuration(_epochDuration);
            }
        }

        public bool SynchronizeEpochs
        {
            set
            {
                _synchronizeEpochs = value;
                SetEpochDuration(_epochDuration);
            }
        }

        public ISignal[] DerivedSignals
        {
            set { _signals = value; }
        }

        public ISignal[] InputSignals
        {
            set
            {
            }
        }

        public bool IsFixedEpochDuration
        {
            set { _isFixedEpochDuration = value; }
        }

        public void Initialize()
        {
            // The stored duration is shown first. It is replaced by the first signal's own
            // duration when the duration is editable and that signal is an IEpochSignal; only the
            // first signal is consulted.
            _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(_epochDuration, true);
            _synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;

            if (!_isFixedEpochDuration && _signals != null && _signals.Length > 0)
            {
                var epochSignal = _signals[0] as IEpochSignal;

                if (epochSignal != null)
                {
                    TimeSpan epochDuration = epochSignal.EpochDuration;
                    _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(epochDuration, true);
                }
            }
        }

        #endregion

        #region events handling

        private void GeneralEpochSignalEditor_Load(object sender, EventArgs e)
        {
            // Enabling is set before Initialize runs, so a fixed duration is locked before any
            // value is shown.
            _epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            _synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

            if (!string.IsNullOrEmpty(_description))
            {
                // If description exists, we need to change description label visibility and text
                _descriptionLabel.Visible = true;
                _descriptionLabel.Text = _description;
            }

            Initialize();
        }

        /// <summary>
        /// Empty text and text that parses to zero or fewer seconds are both rejected. The error
        /// provider marks the box and e.Cancel keeps focus in it. A valid entry clears the error
        /// and is written to every epoch signal. _epochDuration is assigned before the check, so a
        /// rejected entry still replaces the stored value.
        /// </summary>
        private void _epochDurationCombobox_Validating(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(_epochDurationCombobox.Text))
            {
                _epochDuration = TimeSpanUtils.TextToTimeSpan(_epochDurationCombobox.Text, TimeSpan.FromSeconds(0));

                if (_epochDuration.TotalSeconds > 0)
                {
                    _errorProvider.Clear();

                    SetEpochDuration(_epochDuration);
                }
                else
                {
                    _errorProvider.SetError(_epochDurationCombobox, Strings.InvalidEpochDuration);
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_epochDurationCombobox, Strings.EpochDurationEmpty);
                e.Cancel = true;
            }
        }

        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals != null)
                foreach (ISignal signal in _signals)
                {
                    IEpochSignal epochSignal = signal as IEpochSignal;
                }
        }

        #endregion

        #region auxilliary

        /// <summary>
        /// Signals that are not IEpochSignal are skipped, and a null array does nothing.
        /// </summary>
        private void SetEpochDuration(TimeSpan epochDuration)
        {
            if (_signals != null)
                foreach (ISignal signal in _signals)
                {
                    IEpochSignal epochSignal = signal as IEpochSignal;
                    if (epochSignal != null)
                    {
                        epochSignal.EpochDuration = epochDuration;
                    }
                }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox _epochDurationCombobox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label _descriptionLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox _synchronizeEpochsCheckBox;

        /// <summary>
        /// Disposes the component container, which owns the error provider, before the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Texts, layout and the preset entries of the duration combo box come
        /// from the control's resources, and the Load, Validating and CheckedChanged handlers are
        /// connected here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralEpochSignalEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._synchronizeEpochsCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._epochDurationCombobox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._descriptionLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._synchronizeEpochsCheckBox);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _synchronizeEpochsCheckBox
            // 
            resources.ApplyResources(this._synchronizeEpochsCheckBox, "_synchronizeEpochsCheckBox");
            this._synchronizeEpochsCheckBox.Name = "_synchronizeEpochsCheckBox";
            this._synchronizeEpochsCheckBox.UseVisualStyleBackColor = true;
            this._synchronizeEpochsCheckBox.CheckedChanged += new System.EventHandler(this._synchronizeEpochsCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._epochDurationCombobox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _epochDurationCombobox
            // 
            resources.ApplyResources(this._epochDurationCombobox, "_epochDurationCombobox");
            this._epochDurationCombobox.FormattingEnabled = true;
            this._epochDurationCombobox.Items.AddRange(new object[] {
            resources.GetString("_epochDurationCombobox.Items"),
            resources.GetString("_epochDurationCombobox.Items1"),
            resources.GetString("_epochDurationCombobox.Items2"),
            resources.GetString("_epochDurationCombobox.Items3"),
            resources.GetString("_epochDurationCombobox.Items4"),
            resources.GetString("_epochDurationCombobox.Items5"),
            resources.GetString("_epochDurationCombobox.Items6"),
            resources.GetString("_epochDurationCombobox.Items7"),
            resources.GetString("_epochDurationCombobox.Items8")});
            this._epochDurationCombobox.Name = "_epochDurationCombobox";
            this._epochDurationCombobox.Validating += new System.ComponentModel.CancelEventHandler(this._epochDurationCombobox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _descriptionLabel
            // 
            resources.ApplyResources(this._descriptionLabel, "_descriptionLabel");
            this._descriptionLabel.Name = "_descriptionLabel";
            // 
            // GeneralEpochSignalEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this.groupBox1);
            this.Name = "GeneralEpochSignalEditor";
            this.Load += new System.EventHandler(this.GeneralEpochSignalEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
