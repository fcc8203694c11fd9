/*
 * Dialog that lets the user pick a low-pass, high-pass, band-pass or band-stop filter and its
 * cutoff frequencies, then replaces the view's signal (or every grouped view's signal) with a
 * derived filtered signal. Load seeds the cutoffs from the sampling rate, an existing filter
 * signal's properties, or the statics left by the last accepted dialog. The Validating handlers
 * keep each cutoff in [0, samplingRate/2). OK checks band ordering, stores the choice in the
 * statics and calls ApplyFilter per view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalSheets.Properties;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.SignalSheets.Controls
{
    public class FilterDialog : Form
    {
        #region Private Members

        /// <summary>
        /// Shared by all instances and set only on OK, so the next dialog opened in the process
        /// starts from the last accepted choice; NaN and empty mean nothing has been accepted yet.
        /// </summary>
        static double HighFrequency = double.NaN;
        static double Lowfrequency = double.NaN;
        static string FilterType = string.Empty;

        /// <summary>
        /// Replaced in FilterDialog_Load before the user sees them; the Validating handlers and OK
        /// read these parsed values, not the text boxes.
        /// </summary>
        double _highFreq = 2;
        double _lowFreq = 1;
        double _samplingRate = 1;

        ISignalView _signalView;

        private IContainer components;
        private Button _cancelButton;
        private Button _okButton;
        private ErrorProvider _errorProvider;
        private Label _freqRangeLabel;
        private Label _secondLabel;
        private NumericTextBox _cutoffHighTextBox;
        private Label _firstLabel;
        private RadioButton _filterLPButton;
        private NumericTextBox _cutoffLowTextBox;
        private RadioButton _filterHPButton;
        private Label _freqDescriptionLabel;
        private RadioButton _filterBPButton;
        private PictureBox _filterImage;
        private RadioButton _filterBSButton;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;

        #endregion //Private Members

        #region Constructors

        public FilterDialog(ISignalView signalView)
        {
            InitializeComponent();
            _signalView = signalView;
            _filterImage.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        #endregion //Constructors

        #region Private Methods

        /// <summary>
        /// Wired to CheckedChanged of all four radio buttons, so it runs for the button being
        /// unchecked as well; it reads only the current Checked states, which makes the order of
        /// those calls irrelevant. Single-cutoff filters hide the second box and use only the low
        /// box.
        /// </summary>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            if (_filterHPButton.Checked || _filterLPButton.Checked)
            {
                _cutoffHighTextBox.Visible = false;
                _secondLabel.Visible = false;
                _firstLabel.Text = Strings.Hz;
                _freqDescriptionLabel.Text = Strings.CutOffFrequency;
                if (_filterHPButton.Checked) _filterImage.Image = Resources.Filter_HP;
                else _filterImage.Image = Resources.Filter_LP;
            }
            else
            {
                _cutoffHighTextBox.Visible = true;
                _secondLabel.Visible = true;
                _firstLabel.Text = Strings.Hz + " -";
                if (_filterBPButton.Checked)
                {
                    _freqDescriptionLabel.Text = Strings.BandPassFrequency;

                    // When the localized band-pass text equals this exact string it is swapped for
                    // another label; every other culture keeps the resource text.
                    if (_freqDescriptionLabel.Text == "Type passe fréquence")
                    {
                        _freqDescriptionLabel.Text = "Bande passante";
                    }

                    _filterImage.Image = Resources.Filter_BP;
                }
                else
                {
                    _freqDescriptionLabel.Text = Strings.CutOffFrequency;

                    // Same swap for band-stop, which in this culture needs the plural form because
                    // two cutoffs are shown.
                    if (_freqDescriptionLabel.Text == "Fréquence d'arrêt")
                    {
                        _freqDescriptionLabel.Text = "Fréquences d'arrêt";
                    }

                    _filterImage.Image = Resources.Filter_BS;
                }
            }
        }

        /// <summary>
        /// Defaults are 5% and 10% of the sampling rate, e.g. 1000 Hz gives 50 and 100 Hz; the rate
        /// stays 1 if the signal is null or has no sessions.
        /// </summary>
        private void FilterDialog_Load(object sender, EventArgs e)
        {
            if (_signalView.Signal != null && _signalView.Signal.Sessions.Count > 0)
            {
                _samplingRate = _signalView.Signal.Sessions[0].SamplingRate;
            }

            _lowFreq = 0.05 * _samplingRate;
            _highFreq = 0.1 * _samplingRate;

            // Last accepted type is the default; it is overridden only by the properties of a
            // signal this dialog created.
            string filterType = FilterType;

            IDerivedSignal derivedSig = _signalView.Signal as IDerivedSignal;

            // Editing an existing filter signal restores its own cutoffs; any other derived signal
            // keeps the 5%/10% defaults and ignores the statics.
            if (derivedSig != null)
            {
                if (derivedSig.GetSignalID() == Schema.SignalID)
                {
                    PropertyBag props = derivedSig.Properties;
                    if (props.ValueExists(Schema.HighCutOff, typeof(double)))
                        _highFreq = (double)props[Schema.HighCutOff];
                    if (props.ValueExists(Schema.LowCutOff, typeof(double)))
                        _lowFreq = (double)props[Schema.LowCutOff];
                    if (props.ValueExists(Schema.FilterType, typeof(string)))
                        filterType = (string)props[Schema.FilterType];
                }
            }
            else
            {
                // Remembered values are reused only below the Nyquist limit of this signal, since
                // a different signal may have a lower rate.
                if (!double.IsNaN(Lowfrequency) && Lowfrequency < _samplingRate / 2.0) _lowFreq = Lowfrequency;
                if (!double.IsNaN(HighFrequency) && HighFrequency < _samplingRate / 2.0) _highFreq = HighFrequency;
            }

            // Pushes the high cutoff above the low one without exceeding 45% of the rate, e.g.
            // rate 1000, low 200, high 100 gives min(450, 300) = 300.
            if (_highFreq < _lowFreq)
            {
                _highFreq = Math.Min(0.45 * _samplingRate, _lowFreq * 1.5);
            }

            _cutoffHighTextBox.Text = _highFreq.ToString("G4");
            _cutoffLowTextBox.Text = _lowFreq.ToString("G4");
            // Shows the valid range, e.g. "0-500 Hz" for a 1000 Hz rate.
            _freqRangeLabel.Text = string.Format("{0}-{1} {2}", 0.0, _samplingRate / 2.0, Strings.Hz);
            // Runs last, after the text boxes are filled; checking a radio button fires
            // OnFilterChanged, which sets the labels and image.
            SetFilterType(filterType);
        }

        /// <summary>
        /// Accepted values lie in [0, samplingRate/2); out-of-range input restores the previous
        /// value, and unparseable input leaves it untouched. Cancelling keeps focus in the box
        /// until it is valid.
        /// </summary>
        private void _cutoffLowTextBox_Validating(object sender, CancelEventArgs e)
        {
            double oldValue = _lowFreq;
            double parsed;
            if (Utilities.TryParseInvariant(_cutoffLowTextBox.Text, out parsed))
            {
                _lowFreq = parsed;
                if (_lowFreq >= _samplingRate / 2.0 || _lowFreq < 0)
                {
                    _lowFreq = oldValue;
                    e.Cancel = true;
                    _errorProvider.SetError(_cutoffLowTextBox, string.Format(Strings.FilterOutsideOfRange, _samplingRate / 2.0));
                }
                else _errorProvider.Clear();
            }
            else
            {
                e.Cancel = true;
                _errorProvider.SetError(_cutoffLowTextBox, Strings.InvalidNumber);
            }
        }

        /// <summary>
        /// Same rules as the low box, applied to the high cutoff.
        /// </summary>
        private void _cutoffHighTextBox_Validating(object sender, CancelEventArgs e)
        {
            double oldValue = _highFreq;
            double parsed;
            if (Utilities.TryParseInvariant(_cutoffHighTextBox.Text, out parsed))
            {
                _highFreq = parsed;
                if (_highFreq >= _samplingRate / 2.0 || _highFreq < 0)
                {
                    _highFreq = oldValue;
                    e.Cancel = true;
                    _errorProvider.SetError(_cutoffHighTextBox, string.Format(Strings.FilterOutsideOfRange, _samplingRate / 2.0));
                }
                else _errorProvider.Clear();
            }
            else
            {
                e.Cancel = true;
                _errorProvider.SetError(_cutoffHighTextBox, Strings.InvalidNumber);
            }
        }

        /// <summary>
        /// Band ordering is checked here and not in Validating, because the two boxes are validated
        /// separately and one may be edited after the other.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            if (_filterBPButton.Checked || _filterBSButton.Checked)
            {
                if (_lowFreq >= _highFreq)
                {
                    _errorProvider.SetError(_cutoffHighTextBox, Strings.FilterLowFrequency);
                    // The button's DialogResult is OK, so resetting it to None keeps the dialog
                    // open to show the error.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // Stored before filtering so the next dialog starts from these values even if no view
            // gets filtered.
            Lowfrequency = _lowFreq;
            HighFrequency = _highFreq;
            FilterType = GetFilterType();

            // A grouped view filters every view in its group with the same settings.
            if (_signalView.SignalGroup == null)
            {
                ApplyFilter(_signalView);
            }
            else
            {
                ISignalView curView;

                foreach (var view in _signalView.SignalGroup.GroupedViews)
                {
                    curView = (ISignalView)view;
                    ApplyFilter(curView);
                }
            }
        }

        /// <summary>
        /// Builds the filter parameters, creates a derived signal through the workspace and
        /// substitutes it for the view's current signal.
        /// </summary>
        private void ApplyFilter(ISignalView signalView)
        {
            try
            {
                ISignal currentSignal = signalView.Signal;
                // Skips this view when its rate is below 2.2 times the highest cutoff, e.g. a 100
                // Hz cutoff needs at least 220 Hz.
                if (currentSignal.SamplingRate < 2.2 * GetHighestFrequency())
                {
                    //Filter is too high in frequency for the sampling rate of the data.
                    return;
                }

                PropertyBag params1 = new PropertyBag();
                // Size follows the dialog's sampling rate clamped to 200..1000, e.g. 100 Hz gives
                // 200, 500 Hz gives 500, 5000 Hz gives 1000.
                params1[Schema.FilterSize] = Math.Min(Math.Max(200, (int)_samplingRate), 1000);
                params1[Schema.HighCutOff] = _highFreq;
                params1[Schema.FilterType] = GetFilterType();
                params1[Schema.LowCutOff] = _lowFreq;

                // Re-filtering a signal this dialog created starts from its first source, so the
                // new filter replaces the old one rather than stacking on it.
                if (signalView.Signal is IDerivedSignal)
                {
                    var curSig = signalView.Signal as IDerivedSignal;
                    if (curSig.GetSignalID() == Schema.SignalID
                        && currentSignal is ISourceSignal)
                    {
                        var srcSignal = currentSignal as ISourceSignal;
                        if (srcSignal.Sources.Length > 0)
                            currentSignal = srcSignal.Sources[0];
                    }
                }

                ISignal newSignal = signalView.SignalSheet.Workspace.DerivedSignals.CreateSignal(Schema.SignalID, params1, currentSignal);
                signalView.SignalSheet.SubstitueSignal(signalView.Signal, newSignal);
            }
            catch { }
        }

        /// <summary>
        /// Low-pass and high-pass use only the low box, since the high box is hidden for them.
        /// </summary>
        private double GetHighestFrequency()
        {
            if (_filterLPButton.Checked || _filterHPButton.Checked)
                return _lowFreq;
            return Math.Max(_lowFreq, _highFreq);
        }

        /// <summary>
        /// The enum name is what gets stored in the statics and the signal properties, and
        /// SetFilterType reads it back.
        /// </summary>
        private string GetFilterType()
        {
            FilterCutoffType type = FilterCutoffType.LowPass;
            if (_filterHPButton.Checked) type = FilterCutoffType.HighPass;
            else if (_filterBPButton.Checked) type = FilterCutoffType.BandPass;
            else if (_filterBSButton.Checked) type = FilterCutoffType.BandStop;

            return type.ToString();
        }

        /// <summary>
        /// Null or empty selects low-pass, as does any parsed value not matched by the switch.
        /// </summary>
        private void SetFilterType(string filterType)
        {
            if (!string.IsNullOrEmpty(filterType))
            {
                // Case-insensitive parse; the string must name a FilterCutoffType member, or
                // Enum.Parse throws.
                FilterCutoffType type = (FilterCutoffType)Enum.Parse(typeof(FilterCutoffType), filterType, true);
                switch (type)
                {
                    case FilterCutoffType.HighPass:
                        _filterHPButton.Checked = true;
                        break;
                    case FilterCutoffType.BandPass:
                        _filterBPButton.Checked = true;
                        break;
                    case FilterCutoffType.BandStop:
                        _filterBSButton.Checked = true;
                        break;
                    default:
                        _filterLPButton.Checked = true;
                        break;
                }
            }
            else _filterLPButton.Checked = true;
        }

        #endregion //Private Methods

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterDialog));
            _cancelButton = new Button();
            _okButton = new Button();
            _errorProvider = new ErrorProvider(components);
            _filterLPButton = new RadioButton();
            _filterHPButton = new RadioButton();
            _filterBPButton = new RadioButton();
            _filterBSButton = new RadioButton();
            _filterImage = new PictureBox();
            _freqDescriptionLabel = new Label();
            _cutoffLowTextBox = new NumericTextBox();
            _firstLabel = new Label();
            _cutoffHighTextBox = new NumericTextBox();
            _secondLabel = new Label();
            _freqRangeLabel = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            ((ISupportInitialize)_errorProvider).BeginInit();
            ((ISupportInitialize)_filterImage).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // _cancelButton
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;

            // _okButton
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Name = "_okButton";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += new EventHandler(_okButton_Click);

            // _errorProvider
            _errorProvider.ContainerControl = this;

            // _filterLPButton
            resources.ApplyResources(_filterLPButton, "_filterLPButton");
            _filterLPButton.Name = "_filterLPButton";
            _filterLPButton.TabStop = true;
            _filterLPButton.UseVisualStyleBackColor = true;
            _filterLPButton.CheckedChanged += new EventHandler(OnFilterChanged);

            // _filterHPButton
            resources.ApplyResources(_filterHPButton, "_filterHPButton");
            _filterHPButton.Name = "_filterHPButton";
            _filterHPButton.TabStop = true;
            _filterHPButton.UseVisualStyleBackColor = true;
            _filterHPButton.CheckedChanged += new EventHandler(OnFilterChanged);

            // _filterBPButton
            resources.ApplyResources(_filterBPButton, "_filterBPButton");
            _filterBPButton.Name = "_filterBPButton";
            _filterBPButton.TabStop = true;
            _filterBPButton.UseVisualStyleBackColor = true;
            _filterBPButton.CheckedChanged += new EventHandler(OnFilterChanged);

            // _filterBSButton
            resources.ApplyResources(_filterBSButton, "_filterBSButton");
            _filterBSButton.Name = "_filterBSButton";
            _filterBSButton.TabStop = true;
            _filterBSButton.UseVisualStyleBackColor = true;
            _filterBSButton.CheckedChanged += new EventHandler(OnFilterChanged);

            // _filterImage
            resources.ApplyResources(_filterImage, "_filterImage");
            _filterImage.BorderStyle = BorderStyle.FixedSingle;
            _filterImage.Name = "_filterImage";
            tableLayoutPanel1.SetRowSpan(_filterImage, 3);
            _filterImage.TabStop = false;

            // _freqDescriptionLabel
            resources.ApplyResources(_freqDescriptionLabel, "_freqDescriptionLabel");
            _freqDescriptionLabel.Name = "_freqDescriptionLabel";

            // _cutoffLowTextBox
            resources.ApplyResources(_cutoffLowTextBox, "_cutoffLowTextBox");
            _cutoffLowTextBox.MaximumSize = new Size(40, 0);
            _cutoffLowTextBox.MinimumSize = new Size(0, 20);
            _cutoffLowTextBox.Name = "_cutoffLowTextBox";
            _cutoffLowTextBox.Validating += new CancelEventHandler(_cutoffLowTextBox_Validating);

            // _firstLabel
            resources.ApplyResources(_firstLabel, "_firstLabel");
            _firstLabel.Name = "_firstLabel";

            // _cutoffHighTextBox
            resources.ApplyResources(_cutoffHighTextBox, "_cutoffHighTextBox");
            _cutoffHighTextBox.MaximumSize = new Size(40, 0);
            _cutoffHighTextBox.MinimumSize = new Size(0, 20);
            _cutoffHighTextBox.Name = "_cutoffHighTextBox";
            _cutoffHighTextBox.Validating += new CancelEventHandler(_cutoffHighTextBox_Validating);

            // _secondLabel
            resources.ApplyResources(_secondLabel, "_secondLabel");
            _secondLabel.Name = "_secondLabel";

            // _freqRangeLabel
            resources.ApplyResources(_freqRangeLabel, "_freqRangeLabel");
            _freqRangeLabel.Name = "_freqRangeLabel";

            // tableLayoutPanel1
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(_filterImage, 1, 0);
            tableLayoutPanel1.Controls.Add(_freqRangeLabel, 1, 3);
            tableLayoutPanel1.Controls.Add(_filterLPButton, 0, 0);
            tableLayoutPanel1.Controls.Add(_filterHPButton, 0, 1);
            tableLayoutPanel1.Controls.Add(_filterBPButton, 0, 2);
            tableLayoutPanel1.Controls.Add(_filterBSButton, 0, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            // flowLayoutPanel1
            flowLayoutPanel1.Controls.Add(_freqDescriptionLabel);
            flowLayoutPanel1.Controls.Add(_cutoffLowTextBox);
            flowLayoutPanel1.Controls.Add(_firstLabel);
            flowLayoutPanel1.Controls.Add(_cutoffHighTextBox);
            flowLayoutPanel1.Controls.Add(_secondLabel);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";

            // FilterDialog
            this.AcceptButton = _okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = _cancelButton;
            this.Controls.Add(flowLayoutPanel1);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(_okButton);
            this.Controls.Add(_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterDialog";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(FilterDialog_Load);
            ((ISupportInitialize)_errorProvider).EndInit();
            ((ISupportInitialize)_filterImage).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion //Designer

        #region Private Schema

        /// <summary>
        /// Property keys shared by the parameters written in ApplyFilter and the ones read back in
        /// FilterDialog_Load.
        /// </summary>
        private static class Schema
        {
            internal const string FilterSize = "FilterSize";
            internal const string HighCutOff = "HighCutOff";
            internal const string FilterType = "FilterType";
            internal const string LowCutOff = "LowCutOff";
            /// <summary>
            /// Derived-signal type used to create the filter and to recognize a signal this dialog
            /// made earlier.
            /// </summary>
            internal const string SignalID = "BraneRix.FIRFilterSignal";
        }

        #endregion //Schema
    }
}
