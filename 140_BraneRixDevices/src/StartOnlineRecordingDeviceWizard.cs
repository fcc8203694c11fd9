/*
 * Wizard dialog that gathers the settings for starting or resuming an online recording. The
 * constructor picks the pages from the recording config and cloud mode: an optional data exchange
 * page, the recording type page and, for new non-cloud recordings, a subject information page, all
 * sharing one OnlineRecordingConfig. On Finish, the OnConfigurationFinished subscriber receives
 * the devices and templates chosen on the recording type page and can veto the start. The second
 * finish button instead sets standby mode in the config.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Devices
{
    public class StartOnlineRecordingDeviceWizard : WizardDialog
    {
        private readonly IWorkspace _workspace;
        private readonly OnlineRecordingConfig _recordingConfig;
        private readonly OnlineRecordingTypeWizardPage _recordingTypePage;
        /// <summary>
        /// Receives the chosen devices, their recording templates and the download folder from the
        /// application settings.
        /// </summary>
        public delegate bool FinishConfigurationHandler(ICollection<DeviceInformation> devicesInRecording,
            ICollection<RecordingTemplate> recordingTemplates, string directoryPath);

        public event FinishConfigurationHandler OnConfigurationFinished;

        public StartOnlineRecordingDeviceWizard(IWorkspace workspace, List<RecordingType> recordingTypes,
            RecordingType selectedRecordingType, OnlineRecordingConfig recordingConfig, Room room,
            IRecording previousRecording)
        {
            _workspace = workspace;
            _recordingConfig = recordingConfig;

            InitializeComponent();

            var cloudMode = Constants.Settings.CloudMode == Mode.CloudMode.Enabled;
            // Set before any page is built, so pages given _recordingConfig see the data exchange.
            // It stays null when the workspace is null or the application has no data exchange.
            _recordingConfig.DataExchange = InitializeDataExchange(_workspace);

            if (recordingConfig.NewRecording)
            {
                // StrictDataExchange defaults to true when the setting is missing.
                var strict = workspace.Application.Settings.GetBoolValue("StrictDataExchange", true);

                // The data exchange page is added only when a data exchange exists and either
                // strict mode is on outside cloud mode or scheduled subjects are waiting. For
                // example, in cloud mode with no scheduled subjects the page is left out.
                if (_recordingConfig.DataExchange != null && ((strict && !cloudMode) ||
                                                              _recordingConfig.DataExchange.ScheduledSubjects.Length > 0))
                    Wizard.AddWizardPage(new DataExchangeWizardPage(_workspace.Application?.Settings,
                        _workspace.Application?.RecordingIndexer.CustomFields, _recordingConfig));

                Text = cloudMode ? Strings.StartInLabRecording : Strings.StartOnlineRecording;
                SetFinishButtonLabel(Strings.StartRecording);
            }
            else
            {
                Text = cloudMode ? Strings.ResumeInLabRecording : Strings.ResumeOnlineRecording;
                SetFinishButtonLabel(Strings.ResumeRecording);
            }

            // Added after the data exchange page, so that page comes first; OnFinish reads
            // devices, templates and Room from this page.
            _recordingTypePage = new OnlineRecordingTypeWizardPage(workspace, recordingTypes, selectedRecordingType,
                _recordingConfig, room, previousRecording);

            Wizard.AddWizardPage(_recordingTypePage);
            if (!cloudMode && recordingConfig.NewRecording)
            {
                var subjectInfoPage = CreateSubjectInfoPage();
                Wizard.AddWizardPage(subjectInfoPage);
            }

            // The second finish button carries the standby label for both new and resumed
            // recordings.
            EnableFinishButton2(Strings.StandbyMode);
        }

        public override sealed string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Set only after OnConfigurationFinished returns true; it stays null on abort or when no
        /// handler is subscribed.
        /// </summary>
        public Room Room { get; set; }

        private OnlineSubjectInfoWizardPage CreateSubjectInfoPage()
        {
            // A non-empty subject from the workspace replaces the config's subject. Otherwise an
            // empty config subject is named Untitled, so the page starts with a name.
            if (!_workspace.SubjectInfo.IsNullOrEmpty())
                _recordingConfig.SubjectInfo = (ISubjectInfo) (_workspace.SubjectInfo as SubjectInfo);
            else if (_recordingConfig.SubjectInfo.IsNullOrEmpty())
                _recordingConfig.SubjectInfo.SetFullName(Strings.Untitled);

            return new OnlineSubjectInfoWizardPage(_workspace.Application.Settings, _recordingConfig,
                _workspace.Dialogs);
        }

        private IDataExchange InitializeDataExchange(IWorkspace workspace)
        {
            if (workspace != null)
            {
                // InitializeInput runs only when the application has a data exchange; the same
                // instance, possibly null, is returned.
                workspace.Application.DataExchange?.InitializeInput();
                return workspace.Application.DataExchange;
            }

            return null;
        }

        /// <summary>
        /// If the handler returns false, the dialog result is set to Abort and base.OnFinish is
        /// skipped. An exception shows an error box and is then handled the same way, and Room is
        /// left unset.
        /// </summary>
        protected override void OnFinish()
        {
            // With no subscriber, Finish goes straight to base.OnFinish with no check.
            if (OnConfigurationFinished != null)
            {
                try
                {
                    if (!OnConfigurationFinished(_recordingTypePage.DevicesInRecording,
                        _recordingTypePage.RecordingTemplates,
                        _workspace.Application.Settings.DownloadFolder))
                    {
                        DialogResult = DialogResult.Abort;
                        return;
                    }

                    Room = _recordingTypePage.Room;
                }
                catch (Exception ex)
                {
                    DialogUtils.ErrorBox(null,
                        Strings.Error_checking_if_recording_can_start_ + Environment.NewLine +
                        ex.MessageWithInner());
                    DialogResult = DialogResult.Abort;
                    return;
                }
            }

            base.OnFinish();
        }

        protected override void OnFinish2()
        {
            // Standby is flagged in the shared config before the base finish runs, so anything
            // reading the config afterwards sees UseStandbyMode set.
            _recordingConfig.UseStandbyMode = true;
            base.OnFinish2();
        }

        #region Designer Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StartOnlineRecordingDeviceWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 609);
            this.Name = "StartOnlineRecordingDeviceWizard";
            this.Text = "AddNewDeviceWizard";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
