/*
 * Wizard page where the user chooses how spectra are computed: epoch length, processing method,
 * window type, FFT order and overlap, AR order and spectrum size, plus the epoch-exclusion and
 * export flags. On load it fills the two combo boxes and copies the ExportParameters it was given
 * into the controls, and OnApply later parses the controls back into that same object. Changing
 * the method shows only the panel of settings that method uses. Each numeric text box has a
 * Validating handler that keeps focus there and shows an ErrorProvider message until its text
 * parses and is in range. The item order set in OnLoad is the index mapping that
 * GetProcessingMethod and GetSelectedIndex convert to and from.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.UI.Forms;

namespace BraneRix.SpectrumExport
{
    public class ProcessingMethodPage : WizardPage
    {
        /// <summary>
        /// Settings object that UpdateControls reads and OnApply writes; the page keeps the
        /// reference it was given and never replaces it.
        /// </summary>
        private ExportParameters parameters;

        private IContainer components;
        private Label label1;
        private ComboBox comboBoxProcessing;
        private ComboBox comboBoxWindowType;
        private Label label2;
        private Label label3;
        private TextBox textBoxFFTOrder;
        private Label label4;
        private TextBox textBoxOverlap;
        private Label label5;
        private Label labelFFTSize;
        private Panel panelFFT;
        private Panel panelOverlap;
        private Panel panelARFIT;
        private TextBox textBoxAROrder;
        private Label label7;
        private Label label8;
        private TextBox textBoxSpectrumSize;
        private TextBox textBoxEpochDuration;
        private Label label10;
        private Label label9;
        private ErrorProvider errorProvider1;
        private Panel panelPeriodogram;
        private CheckBox checkBoxExcludeInvalidEpochs;
        private CheckBox checkBoxExcludeSignalArtifacts;
        private Panel panelPowerSpectrum;
        private CheckBox checkBoxExportPowerSpectrum;
        private CheckBox checkBoxApplyWindowAttenuation;

        /// <summary>
        /// Builds the controls first so the designer fields exist. The controls are not filled from
        /// the parameters until the Load event runs OnLoad.
        /// </summary>
        public ProcessingMethodPage(ExportParameters parameters)
        {
            InitializeComponent();

            this.parameters = parameters;
            
            this._title = Strings.SignalProcessingTitle;
            this._description = Strings.SignalProcessingDescription;
        }

        /// <summary>
        /// Adds no checks of its own; the range checks are in the Validating handlers below.
        /// </summary>
        public override bool IsValid
        {
            get { return base.IsValid; }
        }

        public override Image Picture
        {
            get { return Images.DSP; }
        }

        /// <summary>
        /// The items must be added before UpdateControls runs, because it selects entries by index
        /// and by value and needs the lists already filled.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // The order of these four entries is the index mapping used by GetProcessingMethod and
            // GetSelectedIndex: 0 is FFT, 1 is DFT, 2 is Periodogram and 3 is AR spectrum.
            comboBoxProcessing.Items.Add(Strings.FFT);
            comboBoxProcessing.Items.Add(Strings.DFT);
            comboBoxProcessing.Items.Add(Strings.Periodogram);
            comboBoxProcessing.Items.Add(Strings.ARSpectrum);

            // Window types are stored as the enum values themselves, so OnApply can cast
            // SelectedItem straight back to WindowType.
            comboBoxWindowType.Items.Add(WindowType.Hamming);
            comboBoxWindowType.Items.Add(WindowType.Hanning);
            comboBoxWindowType.Items.Add(WindowType.Blackman);
            comboBoxWindowType.Items.Add(WindowType.Rectangular);
            comboBoxWindowType.Items.Add(WindowType.Hann);

            UpdateControls();
        }

        /// <summary>
        /// Copies each ExportParameters field into its control. Setting these properties also fires
        /// the control events wired in InitializeComponent, so the panel visibility and the FFT
        /// size label are updated at the same time.
        /// </summary>
        private void UpdateControls()
        {
            textBoxEpochDuration.Text = parameters.EpochDuration.TotalSeconds.ToString();

            // Assigning SelectedIndex raises SelectedIndexChanged, which runs
            // OnSelectedIndexChanged and shows the matching panel.
            comboBoxProcessing.SelectedIndex = GetSelectedIndex(parameters.Processing);

            // Selects by value: the boxed enum from parameters is matched against the boxed enum
            // items added in OnLoad.
            comboBoxWindowType.SelectedItem = parameters.WindowType;

            // Setting this text raises TextChanged, so OnFFTOrderChanged refreshes the FFT size
            // label.
            textBoxFFTOrder.Text = parameters.FFTOrder.ToString();
            // Overlap is held as a fraction and shown as a percent, so 0.5 appears as 50; OnApply
            // divides by 100 to undo this.
            textBoxOverlap.Text = (100.0 * parameters.Overlap).ToString();

            textBoxAROrder.Text = parameters.AROrder.ToString();
            textBoxSpectrumSize.Text = parameters.SpectrumSize.ToString();

            checkBoxExcludeInvalidEpochs.Checked = parameters.ExcludeInvalidEpochs;
            checkBoxExcludeSignalArtifacts.Checked = parameters.ExcludeSignalArtifacts;

            checkBoxExportPowerSpectrum.Checked = parameters.ExportPowerSpectrum;
            checkBoxApplyWindowAttenuation.Checked = parameters.ApplyWindowAttenuationCorrection;
        }

        /// <summary>
        /// Ignores the event when nothing is selected (index -1).
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProcessing.SelectedIndex >= 0)
            {
                ProcessingMethod method = GetProcessingMethod();
                // Periodogram shows the FFT order and overlap panel, AR spectrum shows the AR
                // order and spectrum size panel, and FFT or DFT show only the power-spectrum
                // export option. This code never hides panelOverlap or the exclusion checkboxes in
                // panelPeriodogram.
                switch (method)
                {
                    case ProcessingMethod.Periodogram:
                        panelARFIT.Visible = false;
                        panelFFT.Visible = true;
                        panelPowerSpectrum.Visible = false;
                        break;
                    case ProcessingMethod.ARSpectrum:
                        panelARFIT.Visible = true;
                        panelFFT.Visible = false;
                        panelPowerSpectrum.Visible = false;
                        break;
                    default:
                        panelARFIT.Visible = false;
                        panelFFT.Visible = false;
                        panelPowerSpectrum.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the combo index back to a method. Any index other than 1, 2 or 3, including -1 for
        /// no selection, gives FFT.
        /// </summary>
        private ProcessingMethod GetProcessingMethod()
        {
            ProcessingMethod method = ProcessingMethod.FFT;
            if (comboBoxProcessing.SelectedIndex == 1)
            {
                method = ProcessingMethod.DFT;
            }
            else if (comboBoxProcessing.SelectedIndex == 2)
            {
                method = ProcessingMethod.Periodogram;
            }
            else if (comboBoxProcessing.SelectedIndex == 3)
            {
                method = ProcessingMethod.ARSpectrum;
            }
            return method;
        }

        /// <summary>
        /// Inverse of GetProcessingMethod: FFT, and any method not listed here, map to index 0.
        /// </summary>
        private int GetSelectedIndex(ProcessingMethod method)
        {
            int index = 0;
            switch (method)
            {
                case ProcessingMethod.DFT:
                    index = 1;
                    break;
                case ProcessingMethod.Periodogram:
                    index = 2;
                    break;
                case ProcessingMethod.ARSpectrum:
                    index = 3;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Updates the size label as the user types. The size is 2 raised to the order, so an order
        /// of 10 shows 1024. Text that does not parse leaves the label unchanged.
        /// </summary>
        private void OnFFTOrderChanged(object sender, EventArgs e)
        {
            int value;
            if (int.TryParse(textBoxFFTOrder.Text, out value))
            {
                labelFFTSize.Text = string.Format(Strings.FFTSize, Math.Pow(2, value));
            }
        }

        /// <summary>
        /// Writes the controls back into parameters. Each numeric field is copied only if its text
        /// parses; otherwise the value already in parameters is kept.
        /// </summary>
        public override void OnApply()
        {
            double value;
            // Epoch duration is read with the invariant-culture parser and stored as a TimeSpan,
            // so 30 becomes 30 seconds.
            if (Utilities.TryParseInvariant(textBoxEpochDuration.Text, out value))
            {
                parameters.EpochDuration = TimeSpan.FromSeconds(value);
            }


            if (Utilities.TryParseInvariant(textBoxOverlap.Text, out value))
            {
                // Turns the percent text back into a fraction: 25 becomes 0.25.
                parameters.Overlap = value / 100.0;
            }

            // The method comes from the combo index through GetProcessingMethod, not from the item
            // text.
            parameters.Processing = GetProcessingMethod();
            // Unboxes the enum value stored by OnLoad, so an item must be selected for this cast
            // to succeed.
            parameters.WindowType = (WindowType)comboBoxWindowType.SelectedItem;


            int n;
            // The three integer settings follow the same rule, parse or keep the old value. They
            // are saved whether or not their panel is visible.
            if (int.TryParse(textBoxFFTOrder.Text, out n))
            {
                parameters.FFTOrder = n;
            }

            if (int.TryParse(textBoxAROrder.Text, out n))
            {
                parameters.AROrder = n;
            }

            if (int.TryParse(textBoxSpectrumSize.Text, out n))
            {
                parameters.SpectrumSize = n;
            }

            // ApplyWindowAttenuationCorrection is loaded in UpdateControls and written back
            // here.
            parameters.ApplyWindowAttenuationCorrection = checkBoxApplyWindowAttenuation.Checked;
            // The checkbox states are copied every time, again no matter which panels are visible.
            parameters.ExcludeInvalidEpochs = checkBoxExcludeInvalidEpochs.Checked;
            parameters.ExcludeSignalArtifacts = checkBoxExcludeSignalArtifacts.Checked;
            parameters.ExportPowerSpectrum = checkBoxExportPowerSpectrum.Checked;
        }

        /// <summary>
        /// Accepts a number above 0 and at most 600 seconds, so 0 and 601 are both rejected.
        /// Setting e.Cancel keeps focus in the box until the value is corrected.
        /// </summary>
        private void OnEpochDurationValidating(object sender, CancelEventArgs e)
        {
            double value;
            if (Utilities.TryParseInvariant(textBoxEpochDuration.Text, out value))
            {
                if (value > 0 && value <= 600)
                {
                    // ErrorProvider.Clear removes the error icons from every control on this
                    // provider, not only from this box.
                    errorProvider1.Clear();
                }
                else
                {
                    errorProvider1.SetError(textBoxEpochDuration, Strings.EpochDurationRange);
                    e.Cancel = true;
                }
            }
            else
            {
                errorProvider1.SetError(textBoxEpochDuration, Strings.EnterNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts orders 4 through 16 (value &gt; 3 and &lt; 17), which gives FFT sizes from 16 to
        /// 65536.
        /// </summary>
        private void OnFFTOrderValidating(object sender, CancelEventArgs e)
        {
            int value;
            if (int.TryParse(textBoxFFTOrder.Text, out value))
            {
                if (value > 3 && value < 17)
                {
                    errorProvider1.Clear();
                }
                else
                {
                    errorProvider1.SetError(textBoxFFTOrder, Strings.FFTOrderRange);
                    e.Cancel = true;
                }
            }
            else
            {
                errorProvider1.SetError(textBoxFFTOrder, Strings.EnterNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts whole percentages from 0 through 95. Text such as 50.5 fails int.TryParse and is
        /// reported as not a number.
        /// </summary>
        private void OnOverlapValidating(object sender, CancelEventArgs e)
        {
            int value;
            if (int.TryParse(textBoxOverlap.Text, out value))
            {
                if (value >= 0 && value <= 95)
                {
                    errorProvider1.Clear();
                }
                else
                {
                    errorProvider1.SetError(textBoxOverlap, Strings.OverlapRange);
                    e.Cancel = true;
                }
            }
            else
            {
                errorProvider1.SetError(textBoxOverlap, Strings.EnterNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts AR orders from 4 through 100 inclusive.
        /// </summary>
        private void OnAROrderValidating(object sender, CancelEventArgs e)
        {
            int value;
            if (int.TryParse(textBoxAROrder.Text, out value))
            {
                if (value >= 4 && value <= 100)
                {
                    errorProvider1.Clear();
                }
                else
                {
                    errorProvider1.SetError(textBoxAROrder, Strings.AROrderRange);
                    e.Cancel = true;
                }
            }
            else
            {
                errorProvider1.SetError(textBoxAROrder, Strings.EnterNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Accepts spectrum sizes from 20 through 1000 inclusive.
        /// </summary>
        private void OnSpectrumSizeValidating(object sender, CancelEventArgs e)
        {
            int value;
            if (int.TryParse(textBoxSpectrumSize.Text, out value))
            {
                if (value >= 20 && value <= 1000)
                {
                    errorProvider1.Clear();
                }
                else
                {
                    errorProvider1.SetError(textBoxSpectrumSize, Strings.SpectrumSizeRange);
                    e.Cancel = true;
                }
            }
            else
            {
                errorProvider1.SetError(textBoxSpectrumSize, Strings.EnterNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns errorProvider1, before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary>
        /// Designer layout and event wiring (Load, SelectedIndexChanged, TextChanged, Validating)
        /// that the methods above rely on. The five panels dock to the top in the reverse of the
        /// order they are added to Controls, so hiding one lets the panels below it move up.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxProcessing = new System.Windows.Forms.ComboBox();
            this.comboBoxWindowType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFFTOrder = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxOverlap = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelFFTSize = new System.Windows.Forms.Label();
            this.panelFFT = new System.Windows.Forms.Panel();
            this.panelOverlap = new System.Windows.Forms.Panel();
            this.textBoxEpochDuration = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panelARFIT = new System.Windows.Forms.Panel();
            this.textBoxAROrder = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxSpectrumSize = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelPeriodogram = new System.Windows.Forms.Panel();
            this.checkBoxExcludeSignalArtifacts = new System.Windows.Forms.CheckBox();
            this.checkBoxExcludeInvalidEpochs = new System.Windows.Forms.CheckBox();
            this.panelPowerSpectrum = new System.Windows.Forms.Panel();
            this.checkBoxExportPowerSpectrum = new System.Windows.Forms.CheckBox();
            this.checkBoxApplyWindowAttenuation = new System.Windows.Forms.CheckBox();
            this.panelFFT.SuspendLayout();
            this.panelOverlap.SuspendLayout();
            this.panelARFIT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.panelPeriodogram.SuspendLayout();
            this.panelPowerSpectrum.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Processing Method:";
            // 
            // comboBoxProcessing
            // 
            this.comboBoxProcessing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProcessing.FormattingEnabled = true;
            this.comboBoxProcessing.Location = new System.Drawing.Point(117, 41);
            this.comboBoxProcessing.Name = "comboBoxProcessing";
            this.comboBoxProcessing.Size = new System.Drawing.Size(207, 21);
            this.comboBoxProcessing.TabIndex = 4;
            this.comboBoxProcessing.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // comboBoxWindowType
            // 
            this.comboBoxWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowType.FormattingEnabled = true;
            this.comboBoxWindowType.Location = new System.Drawing.Point(117, 68);
            this.comboBoxWindowType.Name = "comboBoxWindowType";
            this.comboBoxWindowType.Size = new System.Drawing.Size(207, 21);
            this.comboBoxWindowType.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Window Type:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(59, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "FFT Order:";
            // 
            // textBoxFFTOrder
            // 
            this.textBoxFFTOrder.Location = new System.Drawing.Point(117, 3);
            this.textBoxFFTOrder.Name = "textBoxFFTOrder";
            this.textBoxFFTOrder.Size = new System.Drawing.Size(57, 20);
            this.textBoxFFTOrder.TabIndex = 1;
            this.textBoxFFTOrder.TextChanged += new System.EventHandler(this.OnFFTOrderChanged);
            this.textBoxFFTOrder.Validating += new System.ComponentModel.CancelEventHandler(this.OnFFTOrderValidating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(64, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Overlap:";
            // 
            // textBoxOverlap
            // 
            this.textBoxOverlap.Location = new System.Drawing.Point(117, 29);
            this.textBoxOverlap.Name = "textBoxOverlap";
            this.textBoxOverlap.Size = new System.Drawing.Size(57, 20);
            this.textBoxOverlap.TabIndex = 4;
            this.textBoxOverlap.Validating += new System.ComponentModel.CancelEventHandler(this.OnOverlapValidating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(180, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(15, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "%";
            // 
            // labelFFTSize
            // 
            this.labelFFTSize.AutoSize = true;
            this.labelFFTSize.Location = new System.Drawing.Point(180, 6);
            this.labelFFTSize.Name = "labelFFTSize";
            this.labelFFTSize.Size = new System.Drawing.Size(67, 13);
            this.labelFFTSize.TabIndex = 2;
            this.labelFFTSize.Text = "FFT Size: N/A";
            // 
            // panelFFT
            // 
            this.panelFFT.Controls.Add(this.textBoxFFTOrder);
            this.panelFFT.Controls.Add(this.labelFFTSize);
            this.panelFFT.Controls.Add(this.label3);
            this.panelFFT.Controls.Add(this.label5);
            this.panelFFT.Controls.Add(this.label4);
            this.panelFFT.Controls.Add(this.textBoxOverlap);
            this.panelFFT.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFFT.Location = new System.Drawing.Point(0, 119);
            this.panelFFT.Name = "panelFFT";
            this.panelFFT.Size = new System.Drawing.Size(373, 53);
            this.panelFFT.TabIndex = 1;
            // 
            // panelOverlap
            // 
            this.panelOverlap.Controls.Add(this.checkBoxApplyWindowAttenuation);
            this.panelOverlap.Controls.Add(this.textBoxEpochDuration);
            this.panelOverlap.Controls.Add(this.label10);
            this.panelOverlap.Controls.Add(this.label9);
            this.panelOverlap.Controls.Add(this.comboBoxProcessing);
            this.panelOverlap.Controls.Add(this.label1);
            this.panelOverlap.Controls.Add(this.comboBoxWindowType);
            this.panelOverlap.Controls.Add(this.label2);
            this.panelOverlap.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOverlap.Location = new System.Drawing.Point(0, 0);
            this.panelOverlap.Name = "panelOverlap";
            this.panelOverlap.Size = new System.Drawing.Size(373, 119);
            this.panelOverlap.TabIndex = 0;
            // 
            // textBoxEpochDuration
            // 
            this.textBoxEpochDuration.Location = new System.Drawing.Point(117, 15);
            this.textBoxEpochDuration.Name = "textBoxEpochDuration";
            this.textBoxEpochDuration.Size = new System.Drawing.Size(57, 20);
            this.textBoxEpochDuration.TabIndex = 1;
            this.textBoxEpochDuration.Validating += new System.ComponentModel.CancelEventHandler(this.OnEpochDurationValidating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(180, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "seconds";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(27, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(84, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Epoch Duration:";
            // 
            // panelARFIT
            // 
            this.panelARFIT.Controls.Add(this.textBoxAROrder);
            this.panelARFIT.Controls.Add(this.label7);
            this.panelARFIT.Controls.Add(this.label8);
            this.panelARFIT.Controls.Add(this.textBoxSpectrumSize);
            this.panelARFIT.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelARFIT.Location = new System.Drawing.Point(0, 172);
            this.panelARFIT.Name = "panelARFIT";
            this.panelARFIT.Size = new System.Drawing.Size(373, 53);
            this.panelARFIT.TabIndex = 2;
            // 
            // textBoxAROrder
            // 
            this.textBoxAROrder.Location = new System.Drawing.Point(117, 3);
            this.textBoxAROrder.Name = "textBoxAROrder";
            this.textBoxAROrder.Size = new System.Drawing.Size(57, 20);
            this.textBoxAROrder.TabIndex = 1;
            this.textBoxAROrder.Validating += new System.ComponentModel.CancelEventHandler(this.OnAROrderValidating);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(57, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "AR Order:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(33, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Spectrum Size:";
            // 
            // textBoxSpectrumSize
            // 
            this.textBoxSpectrumSize.Location = new System.Drawing.Point(117, 29);
            this.textBoxSpectrumSize.Name = "textBoxSpectrumSize";
            this.textBoxSpectrumSize.Size = new System.Drawing.Size(57, 20);
            this.textBoxSpectrumSize.TabIndex = 3;
            this.textBoxSpectrumSize.Validating += new System.ComponentModel.CancelEventHandler(this.OnSpectrumSizeValidating);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // panelPeriodogram
            // 
            this.panelPeriodogram.Controls.Add(this.checkBoxExcludeSignalArtifacts);
            this.panelPeriodogram.Controls.Add(this.checkBoxExcludeInvalidEpochs);
            this.panelPeriodogram.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPeriodogram.Location = new System.Drawing.Point(0, 225);
            this.panelPeriodogram.Name = "panelPeriodogram";
            this.panelPeriodogram.Size = new System.Drawing.Size(373, 52);
            this.panelPeriodogram.TabIndex = 3;
            // 
            // checkBoxExcludeSignalArtifacts
            // 
            this.checkBoxExcludeSignalArtifacts.AutoSize = true;
            this.checkBoxExcludeSignalArtifacts.Location = new System.Drawing.Point(13, 30);
            this.checkBoxExcludeSignalArtifacts.Name = "checkBoxExcludeSignalArtifacts";
            this.checkBoxExcludeSignalArtifacts.Size = new System.Drawing.Size(205, 17);
            this.checkBoxExcludeSignalArtifacts.TabIndex = 1;
            this.checkBoxExcludeSignalArtifacts.Text = "Use Artifact Assessment from Signals";
            this.checkBoxExcludeSignalArtifacts.UseVisualStyleBackColor = true;
            // 
            // checkBoxExcludeInvalidEpochs
            // 
            this.checkBoxExcludeInvalidEpochs.AutoSize = true;
            this.checkBoxExcludeInvalidEpochs.Location = new System.Drawing.Point(13, 7);
            this.checkBoxExcludeInvalidEpochs.Name = "checkBoxExcludeInvalidEpochs";
            this.checkBoxExcludeInvalidEpochs.Size = new System.Drawing.Size(263, 17);
            this.checkBoxExcludeInvalidEpochs.TabIndex = 0;
            this.checkBoxExcludeInvalidEpochs.Text = "Exclude Gap, Shortened and Lights Epochs";
            this.checkBoxExcludeInvalidEpochs.UseVisualStyleBackColor = true;
            // 
            // panelPowerSpectrum
            // 
            this.panelPowerSpectrum.Controls.Add(this.checkBoxExportPowerSpectrum);
            this.panelPowerSpectrum.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPowerSpectrum.Location = new System.Drawing.Point(0, 277);
            this.panelPowerSpectrum.Name = "panelPowerSpectrum";
            this.panelPowerSpectrum.Size = new System.Drawing.Size(373, 28);
            this.panelPowerSpectrum.TabIndex = 4;
            // 
            // checkBoxExportPowerSpectrum
            // 
            this.checkBoxExportPowerSpectrum.AutoSize = true;
            this.checkBoxExportPowerSpectrum.Location = new System.Drawing.Point(13, 3);
            this.checkBoxExportPowerSpectrum.Name = "checkBoxExportPowerSpectrum";
            this.checkBoxExportPowerSpectrum.Size = new System.Drawing.Size(137, 17);
            this.checkBoxExportPowerSpectrum.TabIndex = 2;
            this.checkBoxExportPowerSpectrum.Text = "Export Power Spectrum";
            this.checkBoxExportPowerSpectrum.UseVisualStyleBackColor = true;
            // 
            // checkBoxApplyWindowAttenuation
            // 
            this.checkBoxApplyWindowAttenuation.AutoSize = true;
            this.checkBoxApplyWindowAttenuation.Location = new System.Drawing.Point(117, 96);
            this.checkBoxApplyWindowAttenuation.Name = "checkBoxApplyWindowAttenuation";
            this.checkBoxApplyWindowAttenuation.Size = new System.Drawing.Size(197, 17);
            this.checkBoxApplyWindowAttenuation.TabIndex = 7;
            this.checkBoxApplyWindowAttenuation.Text = "Apply Window Attenuation Correction";
            this.checkBoxApplyWindowAttenuation.UseVisualStyleBackColor = true;
            // 
            // ProcessingMethodPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelPowerSpectrum);
            this.Controls.Add(this.panelPeriodogram);
            this.Controls.Add(this.panelARFIT);
            this.Controls.Add(this.panelFFT);
            this.Controls.Add(this.panelOverlap);
            this.Name = "ProcessingMethodPage";
            this.Size = new System.Drawing.Size(373, 317);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panelFFT.ResumeLayout(false);
            this.panelFFT.PerformLayout();
            this.panelOverlap.ResumeLayout(false);
            this.panelOverlap.PerformLayout();
            this.panelARFIT.ResumeLayout(false);
            this.panelARFIT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.panelPeriodogram.ResumeLayout(false);
            this.panelPeriodogram.PerformLayout();
            this.panelPowerSpectrum.ResumeLayout(false);
            this.panelPowerSpectrum.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
