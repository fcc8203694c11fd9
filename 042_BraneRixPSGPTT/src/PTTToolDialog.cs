/*
 * A modal WinForms dialog that collects the settings for a derived PTT signal, lets the user pick
 * its EKG and pleth source signals, and adds the result to the workspace recording. On Load it
 * looks up both source signals, reads five parameters from application settings and workspace
 * properties, and shows them through UpdateControls. The parameters are held in seconds, or as a
 * fraction for the threshold, and are shown as whole milliseconds or percent. When OK is clicked,
 * SaveSettings first copies the text boxes back into the fields and the settings. CreateSignal
 * then builds the derived signal, runs it through a progress dialog and replaces any existing PTT
 * signal.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGPTT.Properties;
using BraneRix.UI.Forms.Controls;
using DoubleUtils = Lorvitor.SystemUtilities.DoubleUtils;

namespace BraneRix.PSGPTT
{
    public class PTTToolDialog : Form, IDisposable
    {
        #region Object Model

        /// <summary>
        /// This may be null, since PTTToolPlugin's Licensing check builds the dialog with null;
        /// Load then skips all setup.
        /// </summary>
        private IWorkspace _workspace;

        /// <summary>
        /// Set by Load, or replaced by the change links; UpdateControls enables OK only while both
        /// this and _ekgSignal are non-null.
        /// </summary>
        private ISignal _plethSignal;
        /// <summary>
        /// After Load this holds the SignalDisplayFilter wrapper. After a pick through
        /// _changeEKGSignalLink it holds the selected signal unwrapped.
        /// </summary>
        private ISignal _ekgSignal;

        /// <summary>
        /// These are stored in seconds, while the boxes show milliseconds. _plethThreshold is a
        /// fraction shown as percent, so 0.5 is shown as 50.
        /// </summary>
        double _minimumPTT;
        double _maximumPTT;
        double _maximumPTTChange;
        double _plethThreshold;
        double _plethTimeOffset;

        #endregion

        public PTTToolDialog(IWorkspace workspace)
        {
            // This must run first, because it creates the labels and links whose text is adjusted
            // below.
            InitializeComponent();

            // These are the unit labels beside the four millisecond fields. label10, beside the
            // percent field, keeps its text from resources.
            label4.Text = label6.Text = label8.Text = label12.Text = Strings.Unit_MilliSecond;

            _changeEKGSignalLink.Text = Utilities.FixTranslationText(_changeEKGSignalLink.Text, string.Empty);
            _changePlethSignalLink.Text = Utilities.FixTranslationText(_changePlethSignalLink.Text, string.Empty);

            label3.Text = Utilities.FixTranslationText(label3.Text, string.Empty);
            label5.Text = Utilities.FixTranslationText(label5.Text, string.Empty);

            _workspace = workspace;
        }

            #region Event Handlers

        private void PTTToolDialog_Load(object sender, EventArgs e)
        {
            // If the workspace is null or not loaded, nothing is looked up, the fields stay at
            // zero and the boxes keep their designer text.
            if (_workspace != null && _workspace.IsLoaded)
            {
                _ekgSignal = _workspace.Recording.Signals[SignalTypes.EKG];

                if (_ekgSignal != null)
                {
                    // The EKG found here is wrapped in a SignalDisplayFilter with the arguments
                    // shown, so the derived signal reads the filtered view.
                    _ekgSignal = new SignalDisplayFilter(_ekgSignal, 0.3, 70, true, false, true, false);
                }

                _plethSignal = _workspace.Recording.Signals[SignalTypes.Pleth];
                
                LoadSettings();

                UpdateControls();
            }
        }

        private void LoadSettings()
        {
            // Four values come from application-wide settings. The pleth offset comes from the
            // workspace's own properties. Schema supplies a default for each key.
            _minimumPTT = _workspace.Application.Settings.GetDoubleValue("PTT.MinimumPTT", Schema.MinimumPTTDefault);
            _maximumPTT = _workspace.Application.Settings.GetDoubleValue("PTT.MaximumPTT", Schema.MaximumPTTDefault);
            _maximumPTTChange = _workspace.Application.Settings.GetDoubleValue("PTT.MaximumChange", Schema.MaximumPTTChangeDefault);
            _plethThreshold = _workspace.Application.Settings.GetDoubleValue("PTT.PlethThreshold", Schema.PlethThresholdDefault);
            _plethTimeOffset = _workspace.Properties.GetDoubleValue("PTT.PlethTimeOffset", Schema.PlethTimeOffsetDefault);
        }
        
        private void SaveSettings()
        {
            // Each field is the out target, so the parse always overwrites it. Only a successful
            // parse is then scaled from ms to seconds, so "250" becomes 0.25.
            if (DoubleUtils.TryParseInvariant(_minimumPTTTextBox.Text, out _minimumPTT))
            {
                _minimumPTT /= 1000;
            }
            if (DoubleUtils.TryParseInvariant(_maximumPTTTextBox.Text, out _maximumPTT))
            {
                _maximumPTT /= 1000;
            }
            if (DoubleUtils.TryParseInvariant(_maximumPTTChangeText.Text, out _maximumPTTChange))
            {
                _maximumPTTChange /= 1000;
            }
            if (DoubleUtils.TryParseInvariant(_plethThresholdTextBox.Text, out _plethThreshold))
            {
                // The threshold is entered as percent, so 50 becomes 0.5.
                _plethThreshold /= 100;
            }
            if (DoubleUtils.TryParseInvariant(_plethTimeOffsetTExtBox.Text, out _plethTimeOffset))
            {
                _plethTimeOffset /= 1000;
            }

            // Only the workspace properties are saved explicitly here. The application settings
            // are only set.
            _workspace.Application.Settings.SetDoubleValue("PTT.MinimumPTT", _minimumPTT);
            _workspace.Application.Settings.SetDoubleValue("PTT.MaximumPTT", _maximumPTT);
            _workspace.Application.Settings.SetDoubleValue("PTT.MaximumChange", _maximumPTTChange);
            _workspace.Application.Settings.SetDoubleValue("PTT.PlethThreshold", _plethThreshold);
            _workspace.Properties.SetDoubleValue("PTT.PlethTimeOffset", _plethTimeOffset);
            _workspace.Properties.Save();
        }

        private void UpdateControls()
        {
            if (_plethSignal != null)
            {
                // HzLabel is filled with the signal's label and its sampling rate.
                _plethTextBox.Text = string.Format(Resources.HzLabel, _plethSignal.Info.Label, _plethSignal.Info.SamplingRate);
            }
            else
            {
                _plethTextBox.Text = string.Empty;
            }

            if (_ekgSignal != null)
            {
                _ekgTextBox.Text = string.Format(Resources.HzLabel, _ekgSignal.Info.Label, _ekgSignal.Info.SamplingRate);
            }
            else
            {
                _ekgTextBox.Text = string.Empty;
            }

            // "F0" rounds to whole units. The default 0.8 s is shown as "800", and 0.0004 s would
            // be shown as "0".
            _minimumPTTTextBox.Text = (1000 * _minimumPTT).ToString("F0");
            _maximumPTTTextBox.Text = (1000 * _maximumPTT).ToString("F0");
            _maximumPTTChangeText.Text = (1000 * _maximumPTTChange).ToString("F0");
            _plethThresholdTextBox.Text = (100 * _plethThreshold).ToString("F0");
            _plethTimeOffsetTExtBox.Text = (1000 * _plethTimeOffset).ToString("F0");

            // OK is the only route to SaveSettings and CreateSignal, so both signals must be
            // present before the tool can run.
            _okButton.Enabled = _ekgSignal != null && _plethSignal != null;
        }
        
        private void _changeEKGSignalLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The chosen signal is stored as returned. It is not wrapped in the display filter
            // that Load applies.
            using (SelectSignalDialog dialog = new SelectSignalDialog(_workspace.Recording.Signals, 90))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _ekgSignal = dialog.SelectedSignal;

                    UpdateControls();
                }
            }
        }

        private void _changePlethSignalLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (SelectSignalDialog dialog = new SelectSignalDialog(_workspace.Recording.Signals, 21))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // This replaces the pleth signal chosen in Load. GetPlethDuration later sums
                    // this signal's sessions.
                    _plethSignal = dialog.SelectedSignal;

                    UpdateControls();
                }
            }
        }

        private void _minimumPTTTextBox_Validating(object sender, CancelEventArgs e)
        {
            // The range is given in milliseconds, so 0 to 2000 ms.
            VAlidateMSRAnge(sender as TextBox, 0, 2000, e);
        }

        private void _maximumPTTTextBox_Validating(object sender, CancelEventArgs e)
        {
            VAlidateMSRAnge(sender as TextBox, 0, 2000, e);
        }

        /// <summary>
        /// This parses in the invariant culture. A value inside [minValue, maxValue] clears the
        /// error provider, which clears the marks on every control, not just this box. An
        /// out-of-range or unparsable value shows an error and sets e.Cancel, which keeps focus in
        /// the box.
        /// </summary>
        private void VAlidateMSRAnge(TextBox textBox, double minValue, double maxValue, CancelEventArgs e)
        {
            double value;

            if (DoubleUtils.TryParseInvariant(textBox.Text, out value))
            {
                if (value >= minValue && value <= maxValue)
                {
                    _errorProvider.Clear();
                }
                else
                {
                    _errorProvider.SetError(textBox, string.Format(Resources.ValueShouldBeGreaterThen0MsAndLessThan1Ms, minValue, maxValue));
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(textBox, Resources.InvalidNumber);
                e.Cancel = true;
            }
        }

        private void _maximumPTTChangeText_Validating(object sender, CancelEventArgs e)
        {
           // The largest allowed PTT change is 0 to 1000 ms.
           VAlidateMSRAnge(sender as TextBox, 0, 1000, e);
        }

        private void _plethTimeOffsetTExtBox_Validating(object sender, CancelEventArgs e)
        {
            // This is the only field that allows negative values, from -5000 to 5000 ms.
            VAlidateMSRAnge(sender as TextBox, -5000, 5000, e);
        }

        /// <summary>
        /// This does its own check instead of using VAlidateMSRAnge, because it needs a percent
        /// message. It reads _plethThresholdTextBox directly, not the sender.
        /// </summary>
        private void _plethThresholdTextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;
            double min = 10;
            double max = 90;
            if (DoubleUtils.TryParseInvariant(_plethThresholdTextBox.Text, out value))
            {
                if (value >= min && value <= max)
                {
                    _errorProvider.Clear();
                }
                else
                {
                    _errorProvider.SetError(_plethThresholdTextBox, string.Format(Resources.ValuePercentageRange, min, max));
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_plethThresholdTextBox, Resources.InvalidNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// SaveSettings must come first, because CreateSignal reads the fields it has just parsed.
        /// The button's DialogResult is OK, so the dialog closes whether or not a signal is
        /// created.
        /// </summary>
        private void _okButton_Click(object sender, EventArgs e)
        {
            SaveSettings();

            CreateSignal();
        }

        #endregion

        private void CreateSignal()
        {
            // The derived signal gets its parameters through a PropertyBag. Its keys lack the
            // "PTT." prefix used for the stored settings, and its values are in seconds or a
            // fraction.
            PTTDerivedSignal derivedSignal = new PTTDerivedSignal();

            PropertyBag properties = new PropertyBag();
            properties["MinimumPTT"] = _minimumPTT;
            properties["MaximumPTT"] = _maximumPTT;
            properties["MaximumChange"] = _maximumPTTChange;
            properties["PlethThreshold"] = _plethThreshold;
            properties["PlethTimeOffset"] = _plethTimeOffset;
            derivedSignal.Properties = properties;

            derivedSignal.SetPlethSignal(_plethSignal);
            derivedSignal.SetEKGSignal(_ekgSignal);

            // The existing PTT signal is looked up before the prompt. If the user declines, the
            // method returns before Initialize and the recording is unchanged, though the settings
            // were already saved.
            ISignal ptt = _workspace.Recording.Signals[SignalTypes.PTT];

            // If PTT exists, consult the user as it will be overriden.
            if (ptt != null)
            {
                if (MessageBox.Show(this, Strings.OverrideExistingPTTSignal, Strings.OverrideSignal, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Initializing the derived signal to be used by the progress dialog.
            derivedSignal.Initialize();

            // Starting progress dialog that prepares the derived signal.
            using (SignalProgessDialog dialog = new SignalProgessDialog(derivedSignal, GetPlethDuration()))
            {
                // The old PTT is removed only when the progress dialog returns OK. If it is
                // cancelled, the existing signal and its file stay in place.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // If PTT exists, remove it before adding the new one.
                    if (ptt != null)
                    {
                        // The old signal is removed from the list and disposed before its backing
                        // file is deleted.
                        _workspace.Recording.Signals.Remove(ptt);

                        if (ptt is IDisposable)
                        {
                            ((IDisposable)ptt).Dispose();
                        }

                        // This is the file "PTT.ndf" in the recording's storage directory. If it
                        // cannot be deleted, the user gets a warning and the new signal is still
                        // added.
                        IRecordingStorage location = _workspace.Recording.Info.Storage;
                        string pttFile = Path.Combine(location.Directory, "PTT.ndf");

                        // Clean up file if it exists.
                        if (File.Exists(pttFile))
                        {
                            try
                            {
                                File.Delete(pttFile);
                            }
                            catch
                            {
                                MessageBox.Show(this, Strings.FailedToRemoveOldPTTFile, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }

                    // LORVITOR recordings get the signal written into the recording's own format
                    // through the plugin, while other types keep the derived signal in memory. If
                    // the plugin is missing or cannot write, no PTT is added, even though the old
                    // one has already been removed.
                    if (_workspace.Recording.Info.Type.Contains("LORVITOR"))
                    {
                        // The plugin is found by ID and used only if it implements
                        // IWriteableFileFormat. Otherwise nothing is added.
                        IPlugin lorviTorFileFormat = _workspace.Application.Plugins.Find("BraneRix.LorvitorFileFormat");

                        if (lorviTorFileFormat != null && lorviTorFileFormat is IWriteableFileFormat)
                        {
                            RecordingTemplate recordingTemplate = new RecordingTemplate();
                            // The derived signal's Info is cast to ChannelTemplate to serve as the
                            // one channel of the template.
                            ChannelTemplate channelTemplate = (ChannelTemplate)derivedSignal.Info;
                            recordingTemplate.Channels.Add(channelTemplate);

                            // The signals are created in the recording's own directory. Only the
                            // first one returned is used.
                            ISignals signals = ((IWriteableFileFormat)lorviTorFileFormat).CreateSignals(_workspace.Recording.Info.Storage.Directory, recordingTemplate, true, false);

                            if (signals.Count > 0)
                            {
                                // This is an "as" cast, and the calls after it assume it is
                                // non-null.
                                IWritableSignal writableSignal = signals[0] as IWritableSignal;

                                writableSignal.Initialize();

                                // Each derived session is copied into a new session that starts at
                                // the same time. The samples are read in chunks of at most 100000,
                                // so 250000 samples are read as 100000, 100000 and 50000. index
                                // advances by the length actually returned.
                                foreach (ISession session in derivedSignal.Sessions.Items)
                                {
                                    writableSignal.CreateSession(session.StartTime);

                                    int index = 0;

                                    while (index < session.NumberOfSamples)
                                    {
                                        double[] frame = session.ReadSamples(index, Math.Min(100000, session.NumberOfSamples - index), ReadOptions.None);

                                        writableSignal.ActiveSession.Write(frame);

                                        index += frame.Length;
                                    }
                                }

                                // Only the session still active after the loop is closed here.
                                if (writableSignal.ActiveSession != null)
                                {
                                    writableSignal.ActiveSession.Close();
                                }

                                // The written signal is marked offline before it joins the
                                // recording.
                                signals[0].IsOnline = false;
                                _workspace.Recording.Signals.Add(signals[0]);
                            }
                        }
                    }
                    else
                    {
                        // Other recording types keep the derived signal in memory, with nothing
                        // written to disk.
                        _workspace.Recording.Signals.Add(derivedSignal);
                    }
                }
            }
        }

        /// <summary>
        /// This sums stop minus start over all pleth sessions, so sessions of 2 h and 30 min give
        /// 2:30. With no sessions it returns zero. The total is passed to the progress dialog.
        /// </summary>
        private TimeSpan GetPlethDuration()
        {
            TimeSpan ptd = TimeSpan.Zero;
            foreach (ISession session in _plethSignal.Sessions.Items)
            {
                ptd += session.StopTime - session.StartTime;
            }
            return ptd;
        }
        /// <summary>
        /// This resets only the fields and the boxes. Nothing is stored until OK runs SaveSettings.
        /// </summary>
        private void _restoreDefaultsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (MessageBox.Show(this, Resources.RestoreDefaultValues,
                Resources.RestoreDefaults, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _minimumPTT = Schema.MinimumPTTDefault;
                _maximumPTT = Schema.MaximumPTTDefault;
                _maximumPTTChange = Schema.MaximumPTTChangeDefault;
                _plethTimeOffset = Schema.PlethTimeOffsetDefault;
                _plethThreshold = Schema.PlethThresholdDefault;

                UpdateControls();
            }
        }

        /// <summary>
        /// These defaults use the stored units, seconds and a fraction. So 0.8 is shown as 800 ms
        /// and 0.5 as 50 percent.
        /// </summary>
        private static class Schema
        {
            internal const double MinimumPTTDefault = 0;
            internal const double MaximumPTTDefault = 0.8;            
            internal const double MaximumPTTChangeDefault = 0.5;
            internal const double PlethThresholdDefault = 0.5;
            internal const double PlethTimeOffsetDefault = 0;
        }

        #region IDisposable Members

        /// <summary>
        /// Explicitly re-implementing IDisposable means a call through the interface comes here,
        /// and it passes the call on to Form.Dispose. The using blocks on PTTToolDialog variables
        /// call this method.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose();
        }

        #endregion

        /// <summary>
        /// This disposes the designer container, which holds _errorProvider, and then lets Form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTTToolDialog));
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._ekgTextBox = new System.Windows.Forms.TextBox();
            this._changeEKGSignalLink = new System.Windows.Forms.LinkLabel();
            this._changePlethSignalLink = new System.Windows.Forms.LinkLabel();
            this._plethTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this._minimumPTTTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._maximumPTTTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._maximumPTTChangeText = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._plethThresholdTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this._plethTimeOffsetTExtBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._restoreDefaultsLink = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ekgTextBox
            // 
            this._ekgTextBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._ekgTextBox, "_ekgTextBox");
            this._ekgTextBox.Name = "_ekgTextBox";
            this._ekgTextBox.ReadOnly = true;
            // 
            // _changeEKGSignalLink
            // 
            resources.ApplyResources(this._changeEKGSignalLink, "_changeEKGSignalLink");
            this._changeEKGSignalLink.Name = "_changeEKGSignalLink";
            this._changeEKGSignalLink.TabStop = true;
            this._changeEKGSignalLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._changeEKGSignalLink_LinkClicked);
            // 
            // _changePlethSignalLink
            // 
            resources.ApplyResources(this._changePlethSignalLink, "_changePlethSignalLink");
            this._changePlethSignalLink.Name = "_changePlethSignalLink";
            this._changePlethSignalLink.TabStop = true;
            this._changePlethSignalLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._changePlethSignalLink_LinkClicked);
            // 
            // _plethTextBox
            // 
            this._plethTextBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._plethTextBox, "_plethTextBox");
            this._plethTextBox.Name = "_plethTextBox";
            this._plethTextBox.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._minimumPTTTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._maximumPTTTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._maximumPTTChangeText, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label8, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._plethThresholdTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label10, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._plethTimeOffsetTExtBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label12, 2, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _minimumPTTTextBox
            // 
            resources.ApplyResources(this._minimumPTTTextBox, "_minimumPTTTextBox");
            this._minimumPTTTextBox.Name = "_minimumPTTTextBox";
            this._minimumPTTTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._minimumPTTTextBox_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _maximumPTTTextBox
            // 
            resources.ApplyResources(this._maximumPTTTextBox, "_maximumPTTTextBox");
            this._maximumPTTTextBox.Name = "_maximumPTTTextBox";
            this._maximumPTTTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._maximumPTTTextBox_Validating);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _maximumPTTChangeText
            // 
            resources.ApplyResources(this._maximumPTTChangeText, "_maximumPTTChangeText");
            this._maximumPTTChangeText.Name = "_maximumPTTChangeText";
            this._maximumPTTChangeText.Validating += new System.ComponentModel.CancelEventHandler(this._maximumPTTChangeText_Validating);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // _plethThresholdTextBox
            // 
            resources.ApplyResources(this._plethThresholdTextBox, "_plethThresholdTextBox");
            this._plethThresholdTextBox.Name = "_plethThresholdTextBox";
            this._plethThresholdTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._plethThresholdTextBox_Validating);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // _plethTimeOffsetTExtBox
            // 
            resources.ApplyResources(this._plethTimeOffsetTExtBox, "_plethTimeOffsetTExtBox");
            this._plethTimeOffsetTExtBox.Name = "_plethTimeOffsetTExtBox";
            this._plethTimeOffsetTExtBox.Validating += new System.ComponentModel.CancelEventHandler(this._plethTimeOffsetTExtBox_Validating);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _restoreDefaultsLink
            // 
            resources.ApplyResources(this._restoreDefaultsLink, "_restoreDefaultsLink");
            this._restoreDefaultsLink.Name = "_restoreDefaultsLink";
            this._restoreDefaultsLink.TabStop = true;
            this._restoreDefaultsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._restoreDefaultsLink_LinkClicked);
            // 
            // PTTToolDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._restoreDefaultsLink);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._changePlethSignalLink);
            this.Controls.Add(this._plethTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._changeEKGSignalLink);
            this.Controls.Add(this._ekgTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PTTToolDialog";
            this.Load += new System.EventHandler(this.PTTToolDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// This container is created in InitializeComponent and owns _errorProvider, so
        /// Dispose(bool) releases it.
        /// </summary>
        private IContainer components;
        private Button _cancelButton;
        private Button _okButton;
        private Label label1;
        private TextBox _ekgTextBox;
        private LinkLabel _changeEKGSignalLink;
        private LinkLabel _changePlethSignalLink;
        private TextBox _plethTextBox;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        /// <summary>
        /// These NumericTextBox fields are passed as TextBox through "sender as TextBox" in the
        /// Validating handlers.
        /// </summary>
        private NumericTextBox _minimumPTTTextBox;
        private Label label4;
        private Label label5;
        private NumericTextBox _maximumPTTTextBox;
        private Label label6;
        private Label label7;
        private NumericTextBox _maximumPTTChangeText;
        private Label label8;
        private Label label9;
        private NumericTextBox _plethThresholdTextBox;
        private Label label10;
        private Label label11;
        private NumericTextBox _plethTimeOffsetTExtBox;
        private Label label12;
        private ErrorProvider _errorProvider;
        private LinkLabel _restoreDefaultsLink;
    }
}
