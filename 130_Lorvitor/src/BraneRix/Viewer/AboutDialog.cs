/*
 * Builds the About window's changing content and handles its buttons. The constructor fills the
 * version and licensing labels, and shows the licence-agreement button only when an agreement file
 * path exists. Updating the licence runs a wizard and raises RestartRequired when activation
 * succeeds, so subscribers carry out the restart. Viewing the agreement reads the whole file into
 * a viewer dialog.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using TD.SandDock;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.Dalbevik.Dialogs;
using PathInfo = Lorvitor.ApplicationModel.PathInfo;

namespace BraneRix.Viewer {
    public partial class AboutDialog : Form {
        /// <summary>
        /// Raised only after the licensing wizard reports a newly activated licence, and only when
        /// a handler is attached.
        /// </summary>
        public event EventHandler RestartRequired;
        private void panel1_Paint(object sender, PaintEventArgs e) {
            // Draws a one-pixel light gray separator at y = 1 along the top of the button panel,
            // as wide as the form.
            e.Graphics.DrawLine(System.Drawing.Pens.LightGray, 0, 1, this.Width, 1);
        }
        public AboutDialog() {
            InitializeComponent();

            Version version = Lorvitor.Dalbevik.Program.GetVersion();
            // Version 2.5 with build 130 would end in "2.5 - 130"; the revision number is not
            // shown.
            _nameAndVersionLabel.Text = Constants.SupplierInfo.ApplicationNameWithVersion + BraneRix.CommonStrings.Strings.Version + " " + string.Format("{0}.{1} - {2}", version.Major, version.Minor, version.Build);
            
            // licensing info
            string licensedToText = Utility.LicensedToText();
            // An empty licensed-to text leaves the label as the designer configured it.
            if (licensedToText.Length > 0) {
                _licensedToLabel.Text = licensedToText;
                _licensedToLabel.Visible = true;
            }

            _viewLicenseAgreementButton.Visible = (PathInfo.EULAPath != null);

            _viewLicenseAgreementButton.AutoSize = true;
        }


        /// <summary>
        /// Opens the link text through the shell. Any exception is swallowed, so a failed launch
        /// just leaves the dialog open.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                System.Diagnostics.Process.Start(_homePageLink.Text);
            }
            catch {
            }
        }

        #region button handlers
        private void OnUpdateLicenseClick(object sender, EventArgs e) {
            using (LicensingWizard wiz = new LicensingWizard(BraneRix.Viewer.Resources.Strings.RestartToUpdateLicense)) {
                wiz.ShowDialog();
                if (wiz.LicenseActivated && RestartRequired != null)
                    RestartRequired(this, new EventArgs());
            }
        }

        private void OnViewLicenseAgreementClick(object sender, EventArgs e) {
            // read text
            string path = PathInfo.EULAPath;
            if(path != null) {
                System.IO.StreamReader reader = null;
                // The finally block closes the reader even if reading the file or the viewer
                // dialog throws.
                try {
                    reader = System.IO.File.OpenText(path);
                    using(ViewEULADialog dlg = new ViewEULADialog(reader.ReadToEnd())) {
                        dlg.ShowDialog(this);
                    }
                }
                finally {
                    if (reader != null)
                        reader.Close();
                }
            }
        }

        #endregion
    }
}
