/*
 * Sets up the video import wizard: the title comes from the shared strings, and a file selection
 * page and then a time stamp page are added. Both pages are built on the same bridge, so they
 * appear in that order.
 */
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;

namespace BraneRix.DEBUG.Controls
{
    public partial class VideoImportWizardDialog : WizardDialog
    {
        public VideoImportWizardDialog(VideoImportBridge bridge)
        {
            InitializeComponent();
            this.Text = Strings.ImportVideo;
            // The help button is hidden even though a HelpID is still supplied below.
            base.HelpButton = false;
            base.Wizard.AddWizardPage(new VideoImportFileSelectionWizardPage2(bridge));
            base.Wizard.AddWizardPage(new VideoImportTimeStampWizardPage2(bridge));
        }

        protected override int HelpID
        {
            get
            {
                return 1040;
            }
        }

        protected override void OnFinish()
        {
            base.OnFinish();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }
    }
}
