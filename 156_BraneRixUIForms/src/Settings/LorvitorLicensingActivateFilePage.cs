/*
 * A wizard page that checks a license file on a background thread and installs it when the wizard
 * applies. The file can come from the browse button, from a single file dropped on the text box,
 * or from the existing license when the page loads. The worker first tries a verified read and
 * then an unverified one. It builds an RTF report in _content and sets the signed and valid flags;
 * OnActivated then switches back to the UI thread to show that report and update the buttons.
 * Upgrade key codes collect in _upgrades. OnApply copies the file to the writable license location
 * and writes those upgrades to the license database.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.Licensing;
using System.Text.RegularExpressions;
using System.IO;

namespace BraneRix.UI.Forms.Settings
{
#pragma warning disable 1591
    public class LorvitorLicensingActivateFilePage : WizardPage
    {
        /// <summary>
        /// _validatingLicenseThread is non-null while a check is running; a second check is not
        /// started during that time.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel _licensePanel;
        private RichTextBox _text;
        private Label _toActivateYourSoftware;
        private Button _browseButton;
        private Button _refreshButton;
        private Button _upgradeButton;
        private string _fileName;
        private bool _licenseIsValid = false;
        private bool _licenseIsSigned = false;
        private bool _licenseActivated = false;
        /// <summary>
        /// Holds upgrades that have been entered but not yet written for good; OnApply writes them
        /// and OnActivated clears them when the license is unsigned.
        /// </summary>
        private List<Upgrade> _upgrades = new List<Upgrade>();
        private System.Threading.Thread _validatingLicenseThread;
        /// <summary>
        /// The RTF body of the report, written by the worker thread and shown by OnActivated.
        /// </summary>
        private string _content;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        /// <summary>
        /// When this is null or empty, IsValid skips the "something changed" check and OnApply asks
        /// for no confirmation.
        /// </summary>
        private readonly string _confirmationMessage;

        public LorvitorLicensingActivateFilePage()
            : this(null)
        {
        }

        public LorvitorLicensingActivateFilePage(string confirmationMessage)
        {
            this.InitializeComponent();

            // Drag and drop is wired on the text box, because it fills the panel that shows the
            // report.
            _text.AllowDrop = true;
            _text.DragEnter += new DragEventHandler(this.OnDragEnter);
            _text.DragDrop += new DragEventHandler(this.OnDragDrop);

            _confirmationMessage = confirmationMessage;
        }

        /// <summary>
        /// Hooked to Disposed in OnFormLoad; it stops a check that is still running and waits for
        /// it before the page goes away.
        /// </summary>
        private void OnDisposing(object sender, EventArgs e)
        {
            if (_validatingLicenseThread == null)
                return;
            _validatingLicenseThread.Abort();
            _validatingLicenseThread.Join();
            _validatingLicenseThread = null;
        }

        public bool LicenseActivated
        {
            get
            {
                return _licenseActivated;
            }
        }

        public override bool IsValid
        {
            get
            {
                // The page is valid only for a chosen file that was read as signed and passed
                // every check.
                var valid = _fileName != null && _licenseIsValid && _licenseIsSigned;
                if (valid)
                {
                    // With a confirmation message set, the page must also change something. For
                    // example, reusing the default file with no upgrades gives false, while the
                    // same file with one upgrade gives true.
                    if (!string.IsNullOrEmpty(_confirmationMessage))
                        valid = !LicenseReader.IsSameAsDefault(_fileName) || _upgrades.Count > 0;
                }
                return valid;
            }
        }

        public override void OnApply()
        {
            // Nothing happens unless IsValid holds and the user confirms when asked to.
            if (!IsValid)
                return;

            if (!ConfirmChanges())
                return;

            try
            {
                // The file is copied only when it differs from the default license, and any
                // existing copy is overwritten.
                if (!LicenseReader.IsSameAsDefault(_fileName))
                    File.Copy(_fileName, LicenseReader.WritableLicenseFile, true);

                if (_upgrades.Count > 0)
                {
                    using (var data = LicenseReader.OpenLicenseDB())
                        data.Write(_upgrades);
                }

                // This line is reached only if the copy and the database write did not throw; an
                // exception is caught and left LicenseActivated false.
                _licenseActivated = true;
            }
            catch { }
        }

        private bool ConfirmChanges()
        {
            var confirmed = string.IsNullOrEmpty(_confirmationMessage);
            if (!confirmed)
            {
                // OK is the only choice that confirms; Cancel or closing the box leaves confirmed
                // false.
                var result = MessageBox.Show(_confirmationMessage, CommonStrings.Strings.ConfirmChanges,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                    confirmed = true;
            }
            return confirmed;
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Only file drops show the drop effect, so other dragged data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // A drop is acted on only when it holds exactly one file; a drop of several files is
            // ignored.
            if (files.Length == 1)
                ActivateLicenseFileInBackground(files[0]);
        }

        private void SetContent(string rtfContent)
        {
            // Worker threads call this, so the call is posted back to the UI thread before the
            // RichTextBox is touched.
            if (_text.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(this.SetContent), rtfContent);
                return;
            }
            // The body is wrapped in braces after the shared RTF header, so control words in it
            // stay inside their own group.
            _text.Rtf = CommonStrings.Strings.RtfMessageHeader + "{" + rtfContent + "}";
        }

        private void ActivateLicenseFileInBackground()
        {
            // Assinging the variable again as after unhandled exception, it doesn't keep the pathname
            if (String.IsNullOrEmpty(_fileName))
                _fileName = LicenseReader.ReadableLicenseFile;

            ActivateLicenseFileInBackground(_fileName);
        }

        private void ActivateLicenseFileInBackground(string fileName)
        {
            // This runs on every call, so the new file name is always stored. If a thread is
            // already running, no second thread is started.
            PrepareForActivation(fileName);

            if (_validatingLicenseThread != null)
                return;

            // A background thread does not keep the process alive if the page is closed while a
            // check is running.
            _validatingLicenseThread = new System.Threading.Thread(OnActivateFileName);
            _validatingLicenseThread.IsBackground = true;
            _validatingLicenseThread.Start();
        }

        private void PrepareForActivation(string fileName)
        {
            _fileName = fileName;
            // Browse stays disabled until OnActivated turns it back on.
            _browseButton.Enabled = false;
            SetContent(CommonStrings.Strings.ValidatingLicense);
        }

        private void OnActivateFileName()
        {
            ActivateLicenseFile();

            // The field is cleared before OnActivated, so a request made after this point starts a
            // new thread.
            _validatingLicenseThread = null;

            OnActivated();
        }

        private void OnActivated()
        {
            // The worker thread calls this, so it posts itself to the UI thread first.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(OnActivated));
                return;
            }

            var text = _content;
            if (_upgrades.Count > 0)
                text += string.Format("\r\n{0}", CommonStrings.Strings.LicenseUpgraded);

            SetContent(text);

            // Refresh is offered only when there is a file to check again.
            _refreshButton.Enabled = !string.IsNullOrEmpty(_fileName); ;
            // Upgrades are allowed only for a signed license; for an unsigned one, any pending
            // upgrades are thrown away.
            _upgradeButton.Enabled = _licenseIsSigned;
            if (!_upgradeButton.Enabled)
                _upgrades.Clear();

            _browseButton.Enabled = true;

            // This is called last, after all flags and buttons are updated, so anything that
            // reacts to it reads the final IsValid.
            RaiseStatusChanged();
        }

        private void ActivateLicenseFile()
        {
            LicenseData license = null;

            try
            {
                // trying to load a signed license file
                license = LicenseReader.Read(_fileName);
                // The unverified read below is tried only if license is still null, which means
                // Read itself threw. If ValidateLicense throws after a read that worked, no second
                // attempt is made.
                ValidateLicense(license, _fileName, true);
            }
            catch (Exception)
            {

            }

            if (license == null)
            {
                // trying to load a non-signed license file
                try
                {
                    license = LicenseReader.ReadUnverified(_fileName);
                    ValidateLicense(license, _fileName, false);
                }
                catch
                {

                }
            }

            // Both reads failed, so the report becomes the "not a license file" message with the
            // path.
            if (license == null)
                _content = string.Format(CommonStrings.Strings.FileIsNotALicenseFile, _fileName);
        }

        private void ValidateLicense(LicenseData license, string fileName, bool signed)
        {
            // This runs on the worker thread, which does not take the UI culture, so the resource
            // strings below are set to the application language here.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(AppUtilities.GetLanguageID());

            LicenseReader.Reset();

            this._licenseIsSigned = signed;

            // An unsigned license starts as invalid, and the details block below is skipped, so
            // only the header and any trial line are shown.
            var valid = signed;

            // canceling the evaluation if the license file could not be loaded
            if (license != null)
            {
                var builder = new StringBuilder();

                // The pattern matches one backslash, and a .NET replacement treats only $ as
                // special, so each backslash is doubled. For example, C:\a.lcx becomes C:\\a.lcx,
                // which RTF shows as C:\a.lcx.
                string name = Regex.Replace(fileName, "\\\\", "\\\\");
                string header = signed ? string.Format(CommonStrings.Strings.FileAIsAValidLicenseFile, name) : string.Format(CommonStrings.Strings.FileAIsUnsigned, name);
                builder.AppendLine(header);
                builder.AppendLine(@"\par");

                if (valid)
                {
                    if (license.Info.UserName.Length > 0)
                    {
                        if (license.Info.Company.Length == 0)
                            builder.AppendLine(string.Format(CommonStrings.Strings.LicensedTo, license.Info.UserName));
                        else
                            builder.AppendLine(string.Format(CommonStrings.Strings.LicensedToAtCompany, license.Info.UserName, license.Info.Company));
                    }

                    if (license.Info.Reference.Length > 0)
                    {
                        var referenceMessage = string.Format(CommonStrings.Strings.LicenseIdentifier, license.Info.Reference);
                        builder.AppendLine(referenceMessage);
                    }

                    if (license.LinkedToPc)
                    {
                        if (license.ValidatePCLink())
                            builder.AppendLine(CommonStrings.Strings.ItWillWorkOnThisPc);
                        else
                        {
                            builder.AppendLine(CommonStrings.Strings.ItWillNotWorkOnThisPc);
                            valid = false;
                        }
                    }

                    // The dongle check runs only when the license names a dongle other than the
                    // empty one.
                    if (license.Dongle.CompareTo(Sentinel.SuperPro.SuperProDongle.Empty) != 0)
                    {
                        if (license.ValidateDongleLink())
                            builder.AppendLine(CommonStrings.Strings.DongleConnected);
                        else
                        {
                            builder.AppendLine(CommonStrings.Strings.DongleNotConnected);
                            valid = false;
                        }
                    }

                    // DateTime.MaxValue means no expiry, so no expiry line is written.
                    if (license.ExpirationDate < DateTime.MaxValue)
                    {
                        if (license.ValidateExpirationDate())
                            builder.AppendLine(string.Format(CommonStrings.Strings.ExpiresAt, license.ExpirationDate.ToShortDateString()));
                        else
                        {
                            builder.AppendLine(string.Format(CommonStrings.Strings.AlreadyExpired, license.ExpirationDate.ToShortDateString()));
                            valid = false;
                        }
                    }

                    if (!license.Versions.IsEmpty)
                    {
                        var v = license.ValidateVersion(this.GetType());
                        // This is a logical AND: a version that fits cannot undo a failure found
                        // earlier.
                        valid = valid ? v : false;

                        // A From with Revision 0 makes the message give only the upper bound UpTo.
                        // An UpTo with Revision 0 gives only From, and otherwise both bounds are
                        // shown.
                        if (license.Versions.From.Revision == 0)
                        {
                            if (v)
                                builder.AppendLine(string.Format(CommonStrings.Strings.RunsOnVersionLowerThanB, license.Versions.UpTo));
                            else
                                builder.AppendLine(string.Format(CommonStrings.Strings.RunsOnVersionsLowerThanBInvalid, license.Versions.UpTo));

                        }
                        else if (license.Versions.UpTo.Revision == 0)
                        {
                            if (v)
                                builder.AppendLine(string.Format(CommonStrings.Strings.RunsOnVersionFromA, license.Versions.From));
                            else
                                builder.AppendLine(string.Format(CommonStrings.Strings.RunsOnVersionFromAInvalid, license.Versions.From));
                        }
                        else
                        {
                            if (v)
                                builder.AppendLine(string.Format(CommonStrings.Strings.RunsOnVersionFromAUpUntilB, license.Versions.From, license.Versions.UpTo));
                            else
                                builder.AppendLine(string.Format(CommonStrings.Strings.RunsOnVersionFromAUpUntilBInvalid, license.Versions.From, license.Versions.UpTo));
                        }
                    }
                }

                // The trial line is added for signed and unsigned files alike, but only while the
                // trial end is still in the future.
                if (license.TrialExpiration != null && license.TrialExpiration > DateTime.Now)
                {
                    builder.AppendLine(
                        string.Format(CommonStrings.Strings.RunsOnTrialUntil,
                        license.TrialExpiration.Value.ToShortDateString()));
                }

                _content = builder.ToString();
            }

            // For unsigned files _licenseIsValid keeps its old value, but IsValid also needs
            // _licenseIsSigned, so the page stays invalid anyway.
            if (signed)
                _licenseIsValid = valid;
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.AddExtension = true;
                dialog.Filter = string.Format("{0} (*.*)|*.*|{1} (*.lcx, *.xml)|*.lcx;*.xml", CommonStrings.Strings.AllFiles, CommonStrings.Strings.LicenseFiles);
                // FilterIndex counts from 1, so 2 selects the .lcx/.xml entry rather than all
                // files.
                dialog.FilterIndex = 2;
                dialog.Multiselect = false;
                var result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                    ActivateLicenseFileInBackground(dialog.FileName);
            }
        }

        private void OnUpgradeClick(object sender, EventArgs e)
        {
            var upgradeSoftware = new LorvitorUpgrade();
            var result = upgradeSoftware.ShowDialog();
            if (result != DialogResult.OK)
                return;

            var upgrade = new Upgrade(upgradeSoftware.KeyCode);

            try
            {
                // The upgrade is added to the pending list and written straight to the temporary
                // store. The permanent write waits for OnApply.
                _upgrades.Add(upgrade);

                using (var data = LicenseReader.OpenLicenseDB())
                    data.Temporary.Write(upgrade);

                // Called here on the UI thread, this redraws the report with the "upgraded" note
                // and asks the page to check IsValid again.
                OnActivated();
            }
            catch (Exception)
            {
                // Any failure to open or write the license database is shown as a privileges
                // problem.
                MessageBox.Show(CommonStrings.Strings.YouNeedAdministrativePrivilegesToUpgradeLicense, CommonStrings.Strings.UpgradeFailed, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void OnClickRefresh(object sender, EventArgs e)
        {
            // Refresh is disabled first. With no file name, it stays disabled until a file is
            // chosen.
            _refreshButton.Enabled = false;

            if (_fileName == null)
                return;

            _upgradeButton.Enabled = false;
            ActivateLicenseFileInBackground(_fileName);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            Description = CommonStrings.Strings.ActivateLicenseDescription;
            Title = CommonStrings.Strings.ActivateLicensePageTitle;

            // Disposed is hooked here, so OnDisposing stops any check that is still running.
            this.Disposed += OnDisposing;
            // An existing license is checked as soon as the page loads; otherwise the report keeps
            // its designer text.
            if (LicenseReader.LicenseFileExists)
                ActivateLicenseFileInBackground();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorvitorLicensingActivateFilePage));
            this._licensePanel = new System.Windows.Forms.Panel();
            this._text = new System.Windows.Forms.RichTextBox();
            this._toActivateYourSoftware = new System.Windows.Forms.Label();
            this._browseButton = new System.Windows.Forms.Button();
            this._refreshButton = new System.Windows.Forms.Button();
            this._upgradeButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._licensePanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _licensePanel
            // 
            this._licensePanel.AllowDrop = true;
            resources.ApplyResources(this._licensePanel, "_licensePanel");
            this._licensePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._licensePanel.Controls.Add(this._text);
            this._licensePanel.Name = "_licensePanel";
            // 
            // _text
            // 
            this._text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this._text, "_text");
            this._text.EnableAutoDragDrop = true;
            this._text.Name = "_text";
            this._text.ReadOnly = true;
            this._text.Text = global::BraneRix.CommonStrings.Strings.None;
            // 
            // _toActivateYourSoftware
            // 
            this._toActivateYourSoftware.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._toActivateYourSoftware, "_toActivateYourSoftware");
            this._toActivateYourSoftware.Name = "_toActivateYourSoftware";
            // 
            // _browseButton
            // 
            resources.ApplyResources(this._browseButton, "_browseButton");
            this._browseButton.Name = "_browseButton";
            this._browseButton.UseVisualStyleBackColor = true;
            this._browseButton.Click += new System.EventHandler(this.OnBrowseClick);
            // 
            // _refreshButton
            // 
            resources.ApplyResources(this._refreshButton, "_refreshButton");
            this._refreshButton.Name = "_refreshButton";
            this._refreshButton.UseVisualStyleBackColor = true;
            this._refreshButton.Click += new System.EventHandler(this.OnClickRefresh);
            // 
            // _upgradeButton
            // 
            resources.ApplyResources(this._upgradeButton, "_upgradeButton");
            this._upgradeButton.Name = "_upgradeButton";
            this._upgradeButton.UseVisualStyleBackColor = true;
            this._upgradeButton.Click += new System.EventHandler(this.OnUpgradeClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._browseButton);
            this.flowLayoutPanel1.Controls.Add(this._upgradeButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this._refreshButton);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // LorvitorLicensingActivateFilePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._toActivateYourSoftware);
            this.Controls.Add(this._licensePanel);
            this.Name = "LorvitorLicensingActivateFilePage";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this._licensePanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
#pragma warning restore 1591
}
