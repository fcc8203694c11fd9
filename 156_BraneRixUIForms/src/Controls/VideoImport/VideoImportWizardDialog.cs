/*
 * Video import wizard dialog whose two pages receive the same VideoImportBridge. The file
 * selection page is added before the time stamp page, so both read and write one shared bridge.
 */
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls.VideoImport
{
    public class VideoImportWizardDialog : WizardDialog
    {
        private System.ComponentModel.IContainer components;

        public VideoImportWizardDialog(VideoImportBridge bridge)
        {
            InitializeComponent();
            Text = Lorvitor.CommonStrings.Strings.ImportVideo;
            HelpButton = false;
            Wizard.AddWizardPage( new VideoImportFileSelectionWizardPage2(bridge) );
            Wizard.AddWizardPage( new VideoImportTimeStampWizardPage2(bridge) );
        }

        /// <summary>
        /// Both overrides only defer to the base dialog.
        /// </summary>
        protected override void OnFinish()
        {
            base.OnFinish();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportWizardDialog));
            this.SuspendLayout();
            // 
            // VideoImportWizardDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "VideoImportWizardDialog";
            this.ResumeLayout(false);
        }
    }
}
