#region namespace imports

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.Licensing;
using System.Text.RegularExpressions;

#endregion Namespaces

namespace BraneRix.UI.Forms.Settings
{
    /// <summary>
    /// Wizard page that validates a licence file on a background thread and shows an RTF summary of
    /// it. On apply it copies the file to the writable licence location. The page counts as valid
    /// only when the last validated file was signed and every check on it passed.
    /// </summary>
    public class LicensingActivateFilePage : WizardPage
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingActivateFilePage"/> class.
        /// </summary>
        public LicensingActivateFilePage()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingActivateFilePage"/> class.
        /// </summary>
        /// <param name="confirmationMessage">
        /// A confirmation message to be shown to the user in the <see cref="WizardPage.IsValid"/>
        /// expression.  Set to null to not show a confirmation page.
        /// </param>
        public LicensingActivateFilePage(string confirmationMessage)
        {
            InitializeComponent();
            _text.AllowDrop = true;
            _text.DragEnter += OnDragEnter;
            _text.DragDrop += OnDragDrop;
            _confirmationMessage = confirmationMessage;
        }

        #endregion Constructor

        private void OnDisposing(object sender, EventArgs e)
        {
            if (_validatingLicenseThread != null)
            {
                // The validation thread is aborted and then joined, so it cannot post to controls
                // after they are disposed.
                _validatingLicenseThread.Abort();
                _validatingLicenseThread.Join();
                _validatingLicenseThread = null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the license was activated.
        /// </summary>
        /// <value>
        /// True if license was activated, false if not.
        /// </value>
        public bool LicenseActivated
        {
            get
            {
                return _licenseActivated;
            }
        }

        /// <summary>
        /// Checks whether a license file can be applied to the current installation.
        /// </summary>
        /// <param name="fileName">
        /// A license file.
        /// </param>
        /// <returns>
        /// A boolean indicating whether the file represents a license file that can
        /// be applied on the current installation.
        /// </returns>
        internal static bool CanApplyLicenseFile(string fileName)
        {
            // A file that is the same as the default licence file is treated as not needing to be
            // applied.
            return !Licensing.LicenseReader.IsSameAsDefault(fileName);
        }

        /// <summary>
        /// Gets a value indicating whether the page is in a valid state and the wizard can
        /// move to the next or previous pages.
        /// </summary>
        /// <value>A <see cref="bool"/> value indicating that the page is in a valid state
        ///     and the wizard can operate normally.</value>
        /// <remarks>Classes must override this property to ensure that they are in a
        /// valid state.</remarks>
        public override bool IsValid
        {
            get
            {
                // A file must have been chosen, signed and fully validated. With a confirmation
                // message set, the file must also not be the same as the default licence file.
                bool isValid = _fileName != null && _licenseIsValid && _licenseIsSigned;
                if (isValid && !string.IsNullOrEmpty(_confirmationMessage))
                {
                    isValid = CanApplyLicenseFile(_fileName);
                }

                return isValid;
            }
        }

        /// <summary>
        /// Performs the necessary routines when applying the changes in the page.
        /// </summary>
        public override void OnApply()
        {            
            if (IsValid)
            {
                if (ConfirmChanges())
                {
                    try
                    {
                        // When the file is the same as the default, nothing is copied, but the
                        // licence still counts as activated.
                        if (CanApplyLicenseFile(_fileName))
                        {
                            System.IO.File.Copy(_fileName, LicenseReader.WritableLicenseFile, true);
                        }

                        // This is set only after a successful copy, or when no copy was needed. If
                        // the copy throws, the exception is swallowed and LicenseActivated stays
                        // false.
                        _licenseActivated = true;
                    }
                    catch (Exception)
                    {
                        // Ignore license file
                    }
                }
            }
        }

        /// <summary>
        /// Shows a confirmation messages for changes to be applied on the license file, if
        /// needed.
        /// </summary>
        /// <returns>
        /// A boolean indicating whether the changes have been confirmed.
        /// </returns>
        private bool ConfirmChanges()
        {
            // A null or empty message means no confirmation is needed, so changes count as
            // confirmed without a prompt.
            bool confirmed = string.IsNullOrEmpty(_confirmationMessage);
            if (!confirmed)
            {
                DialogResult result = MessageBox.Show(
                    _confirmationMessage,
                    BraneRix.CommonStrings.Strings.ConfirmChanges,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning);

                if (result == DialogResult.OK)
                {
                    confirmed = true;
                }
            }

            return confirmed;
        }

        /// <summary>
        /// Called when draggin an object into the wizard page.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="DragEventHandler"/> representing the drag event.
        /// </param>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // Only file drops are accepted. For any other data the effect stays at its
                // default, so the drop is refused.
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Called when dragging and drop an object into the wizard page.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="DragEventHandler"/> representing the drag event.
        /// </param>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only a single dropped file is accepted. Dropping several files does nothing.
            if (fileNames.Length == 1 )
            {
                // This pauses the UI thread for 250 ms before validation starts.
                System.Threading.Thread.Sleep(250);
                ActivateLicenseFileInBackground(fileNames[0]);
            }
        }

        /// <summary>
        /// Sets the content control's content.  Makes calls thread safe.
        /// </summary>
        /// <param name="rtfContent">A string with the content control's content formatted
        /// in RTF.</param>
        private void SetContent(string rtfContent)
        {
            if (_text.InvokeRequired)
            {
                // Posts to the UI thread, so this can be called from the validation and server
                // threads.
                BeginInvoke(new Action<string>(SetContent), rtfContent);
            }
            else
            {
                // The fragment is wrapped in braces after the shared RTF header, which forms a
                // complete RTF document.
                _text.Rtf = BraneRix.CommonStrings.Strings.RtfMessageHeader + "{" + rtfContent + "}";
            }
        }

        /// <summary>
        /// Sets the license ID text box's text.  Makes calls thread safe.
        /// </summary>
        /// <param name="licenseID">A string with the license identifier.</param>
        private void SetLicenseID(string licenseID)
        {
            if (_licenseKeyText.InvokeRequired)
            {
                BeginInvoke(new Action<string>(SetLicenseID), licenseID);
            }
            else
            {
                _licenseKeyText.Text = licenseID;
            }
        }

        /// <summary>
        /// Analyzes and returns the status of the selected license file in a separate thread.
        /// </summary>
        private void ActivateLicenseFileInBackground()
        {
            ActivateLicenseFileInBackground(null);
        }

        /// <summary>
        /// Analyzes and returns the status of the selected license file in a separate thread.
        /// </summary>
        /// <param name="fileName">A string with the license file or null to use the current
        /// one.</param>
        private void ActivateLicenseFileInBackground(string fileName)
        {
            PrepareForActivation(fileName);

            if (_validatingLicenseThread == null)
            {
                _validatingLicenseThread = new System.Threading.Thread(OnActivateFileName);
                _validatingLicenseThread.IsBackground = true;
                _validatingLicenseThread.Start();
            }
        }

        /// <summary>
        /// Shows the initial message in the license area and disables the browse button.
        /// </summary>
        /// <param name="fileName">
        /// The license file name.
        /// </param>
        private void PrepareForActivation(string fileName)
        {
            _fileName = fileName;
            // Browse stays disabled until OnActivated runs, so no new file can be picked during
            // validation.
            _browseButton.Enabled = false;
            SetContent(BraneRix.CommonStrings.Strings.ValidatingLicense);
        }

        /// <summary>
        /// Validates the selected license file.
        /// </summary>
        private void OnActivateFileName()
        {
			// Worker threads do not take the UI culture, so it is set here to make the resource
			// strings below come out in the application language.
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(BraneRix.ComponentModel.AppUtilities.GetLanguageID());
			ActivateLicenseFile();

            // The field is cleared before the UI is refreshed so that a request arriving after
            // this point starts a new thread. A request made while this thread is still running
            // only updates _fileName and the message; it starts no second thread.
            _validatingLicenseThread = null;
            OnActivated();
        }

        /// <summary>
        /// Called when the license file has been validated.  Makes calls thread safe.
        /// </summary>
        private void OnActivated()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(OnActivated));
            }
            else
            {
                SetContent(_content);
                // Refresh is offered only for a signed licence.
                _refreshButton.Enabled = _licenseIsSigned;
                _browseButton.Enabled = true;
                // Lets the wizard re-read IsValid now that the flags have changed.
                RaiseStatusChanged();
            }
        }

        /// <summary>
        /// Analyzes the selected license file and stores its formatted RTF status.
        /// </summary>
        private void ActivateLicenseFile()
        {
            LicenseData license = null;

            try
            {
                // A null or empty name means the current licence, so the readable licence file is
                // analysed.
                if (string.IsNullOrEmpty(_fileName))
                {
                    _fileName = LicenseReader.ReadableLicenseFile;
                }

                // If the signed read or its validation throws, the error is swallowed. The file is
                // then retried as unverified, but only when no licence object was obtained.
                license = LicenseReader.Read(_fileName);
                ValidateLicense(license, _fileName, true);
            }
            catch (Exception)
            {
                // Ignore license file
            }

            // This is the fallback for files whose signature cannot be verified. It still shows
            // their contents, marked as unsigned.
            if (license == null)
            {
                try
                {
                    license = LicenseReader.ReadUnverified(_fileName);
                    ValidateLicense(license, _fileName, false);
                }
                catch { }
            }

            // A file that neither reader accepts is reported as not a licence file. _content then
            // keeps this message rather than the result of a previous run.
            if (license == null)
            {
                _content = string.Format(BraneRix.CommonStrings.Strings.FileIsNotALicenseFile, _fileName);
            }
        }

        /// <summary>
        /// Validates a license object.
        /// </summary>
        /// <param name="license">
        /// A license object.
        /// </param>
        /// <param name="fileName">
        /// The license file path.
        /// </param>
        /// <param name="signed">
        /// A boolean indicating whether the license was signed.
        /// </param>
        private void ValidateLicense(LicenseData license, string fileName, bool signed)
        {
			// The culture is set again because this method also runs on the server-fetch path,
			// through the same worker thread.
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(BraneRix.ComponentModel.AppUtilities.GetLanguageID());
			LicenseReader.Reset();
            // An unsigned licence is never valid. Because of that, none of the details below are
            // listed for it, and only the "unsigned" line is shown.
            _licenseIsSigned = signed;
            bool isValid = signed;

            if (license != null)
            {
                System.Text.StringBuilder content = new System.Text.StringBuilder();

	            // RTF treats a backslash as a control character, so every backslash in the path is
	            // doubled before it goes into the RTF text. For example, C:\a\b.lcx becomes
	            // C:\\a\\b.lcx.
	            string relativePath = Regex.Replace(fileName, @"\\", "\\\\");

                string txt = signed
                    ? string.Format(BraneRix.CommonStrings.Strings.FileAIsAValidLicenseFile, relativePath)
                    : string.Format(BraneRix.CommonStrings.Strings.FileAIsUnsigned, relativePath);

                content.AppendLine(txt);
                content.AppendLine(@"\par");

                if (isValid)
                {
                    if (license.Info.UserName.Length > 0)
                    {
                        if (license.Info.Company.Length == 0)
                        {
                            content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.LicensedTo, license.Info.UserName));
                        }
                        else
                        {
                            content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.LicensedToAtCompany, license.Info.UserName, license.Info.Company));
                        }
                    }

                    if (license.Info.Reference.Length > 0)
                    {
                        txt = string.Format(BraneRix.CommonStrings.Strings.LicenseIdentifier, license.Info.Reference);
                        content.AppendLine(txt);
                    }

                    if (license.LinkedToPc)
                    {
                        if (license.ValidatePCLink())
                        {
                            content.AppendLine(BraneRix.CommonStrings.Strings.ItWillWorkOnThisPc);
                        }
                        else
                        {
                            content.AppendLine(BraneRix.CommonStrings.Strings.ItWillNotWorkOnThisPc);
                            isValid = false;
                        }
                    }

                    // A dongle equal to Empty means the licence is not bound to a dongle, so the
                    // check is skipped.
                    if (license.Dongle.CompareTo(Sentinel.SuperPro.SuperProDongle.Empty) != 0)
                    {
                        if (license.ValidateDongleLink())
                        {
                            content.AppendLine(BraneRix.CommonStrings.Strings.DongleConnected);
                        }
                        else
                        {
                            content.AppendLine(BraneRix.CommonStrings.Strings.DongleNotConnected);
                            isValid = false;
                        }
                    }

                    // DateTime.MaxValue marks a licence that never expires, so no expiry line is
                    // shown for it.
                    if (license.ExpirationDate < DateTime.MaxValue)
                    {
                        if (license.ValidateExpirationDate())
                        {
                            content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.ExpiresAt, license.ExpirationDate.ToShortDateString()));
                        }
                        else
                        {
                            content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.AlreadyExpired, license.ExpirationDate.ToShortDateString()));
                            isValid = false;
                        }
                    }

                    if (!license.Versions.IsEmpty)
                    {
                        bool isLicenseVersionValid = license.ValidateVersion(this.GetType());
                        // This is equivalent to isValid && isLicenseVersionValid, so an earlier
                        // failure is never overturned by a valid version.
                        isValid = isValid ? isLicenseVersionValid : false;

                        // A range is shown only when both bounds have a major version above 1.
                        // Otherwise a From revision of 0 is read as an open lower bound and only
                        // the upper bound is shown. Failing that, an UpTo revision of 0 is read as
                        // an open upper bound. If none of these apply, no version line is shown,
                        // but the validity result still counts.
                        if (license.Versions.From.Major > 1 && license.Versions.UpTo.Major > 1)
                        {
                            if (isLicenseVersionValid)
                            {
                                content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.RunsOnVersionFromAUpUntilB,
                                    string.Format("{0}.{1}", license.Versions.From.Major, license.Versions.From.Minor),
                                    string.Format("{0}.{1}", license.Versions.UpTo.Major, license.Versions.UpTo.Minor)));
                            }
                            else
                            {
                                content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.RunsOnVersionFromAUpUntilBInvalid,
                                    string.Format("{0}.{1}", license.Versions.From.Major, license.Versions.From.Minor),
                                    string.Format("{0}.{1}", license.Versions.UpTo.Major, license.Versions.UpTo.Minor)));
                            }
                        }
                        else if (license.Versions.From.Revision == 0)
                        {
                            if (isLicenseVersionValid)
                            {
                                content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.RunsOnVersionLowerThanB,
                                    string.Format("{0}.{1}", license.Versions.UpTo.Major, license.Versions.UpTo.Minor)));
                            }
                            else
                            {
                                content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.RunsOnVersionsLowerThanBInvalid,
                                    string.Format("{0}.{1}", license.Versions.UpTo.Major, license.Versions.UpTo.Minor)));
                            }
                        }
                        else if (license.Versions.UpTo.Revision == 0)
                        {
                            if (isLicenseVersionValid)
                            {
                                content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.RunsOnVersionFromA,
                                    string.Format("{0}.{1}", license.Versions.From.Major, license.Versions.From.Minor)));
                            }
                            else
                            {
                                content.AppendLine(string.Format(BraneRix.CommonStrings.Strings.RunsOnVersionFromAInvalid,
                                    string.Format("{0}.{1}", license.Versions.From.Major, license.Versions.From.Minor)));
                            }
                        }
                    }
                }               

                _content = content.ToString();

                // The key box is cleared when the licence has no ID, so a previous key does not
                // stay on screen.
                if (String.IsNullOrEmpty(license.ID))
                {
                    SetLicenseID("");
                }
                else
                {
                    SetLicenseID(license.ID);
                }
            }

            // _licenseIsValid is only written for signed licences. For an unsigned one the page is
            // still blocked, because IsValid also requires _licenseIsSigned.
            if (signed)
            {
                _licenseIsValid = isValid;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Called when the browse button has been clicked to search for a license file.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/> representing the click event or null reference (Nothing in
        /// VB.NET) if no arguments were provided.
        /// </param>
        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.AddExtension = true;
                dialog.Filter = string.Format("{0} (*.*)|*.*|{1} (*.lcx, *.xml)|*.lcx;*.xml",
                    BraneRix.CommonStrings.Strings.AllFiles, BraneRix.CommonStrings.Strings.LicenseFiles);
                // The filter index is 1-based, so 2 selects the licence-file filter, not "All
                // files".
                dialog.FilterIndex = 2;
                dialog.Multiselect = false;

                DialogResult result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    ActivateLicenseFileInBackground(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Called when the refresh link has been clicked.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/> representing the click event or null reference (Nothing in
        /// VB.NET) if no arguments were provided.
        /// </param>
        private void OnClickRefresh(object sender, EventArgs e)
        {
            if (_fileName != null)
            {
                // Refresh stays disabled until OnActivated decides whether to enable it again.
                _refreshButton.Enabled = false;
                ActivateLicenseFileInBackground(_fileName);
            }
        }

        /// <summary>
        /// Called when the serial text changes.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/> representing the text changed event or null reference (Nothing in
        /// VB.NET) if no arguments were provided.
        /// </param>
        private void OnSerialTextChanged(object sender, EventArgs e)
        {
            // A null result means the text is not a parsable licence key, so submit stays
            // disabled.
            Identifier serial = Identifier.ParseFrom(_licenseKeyText.Text);
            _submitButton.Enabled = serial != null;
        }

        /// <summary>
        /// Called when the submit button has been clicked.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/> representing the click event or null reference (Nothing in
        /// VB.NET) if no arguments were provided.
        /// </param>
        private void OnSubmitToServer(object sender, EventArgs e)
        {
            // Disables the controls and shows the progress bar before the worker starts. The
            // worker's final SyncControls call re-enables them.
            SyncControls(Networked.Status.InProgress);
            new System.Threading.Thread(OnRetrieveLicenseFromServer) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Retrieves a license from the licensing server.
        /// </summary>
        private void OnRetrieveLicenseFromServer()
        {
            // First make sure the file does not exist
            string licenseTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "license.lcx");
            // Any earlier download is removed first, so the existence check below only sees a file
            // written by this fetch.
            if (System.IO.File.Exists(licenseTempPath))
            {
                System.IO.File.Delete(licenseTempPath);
            }

            // If the fetch throws, this is replaced by NoConnection.
            Networked.Status status = Networked.Status.OK;

            try
            {
                status = Networked.FetchAndWriteEVRALIXLicense(_licenseKeyText.Text, licenseTempPath);
                if (status == Networked.Status.OK && System.IO.File.Exists(licenseTempPath))
                {
                    // Validation is started only when the server reported success and a file was
                    // actually written.
                    ActivateLicenseFileInBackground(licenseTempPath);
                }
            }
            catch (Exception)
            {
                status = Networked.Status.NoConnection;
            }

            SyncControls(status);
        }

        /// <summary>
        /// Synchronizes the UI state.
        /// </summary>
        /// <param name="status">
        /// A <see cref="Networked.Status"/> containing the fetch license operation status.
        /// </param>
        private void SyncControls(Networked.Status status)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<Networked.Status>(SyncControls), status);
            }
            else
            {
                SuspendLayout();
                // Contacting locks every input until a final status arrives. Every other status
                // unlocks them all again.
                if (status == Networked.Status.InProgress)
                {
                    _licenseKeyText.Enabled = false;
                    _submitButton.Enabled = false;
                    _browseButton.Enabled = false;
                    _refreshButton.Enabled = false;
                    _progress.Visible = true;

                    _contactLabel.Visible = true;
                    _contactLabel.Text = BraneRix.CommonStrings.Strings.ContactingServer;
                }
                else
                {
                    _licenseKeyText.Enabled = true;
                    _submitButton.Enabled = true;
                    _browseButton.Enabled = true;
                    _refreshButton.Enabled = true;
                    _progress.Visible = false;

                    if (status == Networked.Status.NoConnection)
                    {
                        _contactLabel.Visible = true;
                        _contactLabel.Text = BraneRix.CommonStrings.Strings.ErrorCouldNotContactServer;
                    }
                    else
                    {
                        // Only a connection failure or an unknown identifier leaves a message on
                        // screen. Any other status hides the label.
                        if (status == Networked.Status.InvalidArgument)
                        {
                            _contactLabel.Visible = true;
                            _contactLabel.Text = BraneRix.CommonStrings.Strings.LicenceIdentifierNotFound;
                        }
                        else
                        {
                            _contactLabel.Visible = false;
                        }
                    }
                }
                ResumeLayout();
            }
        }

        /// <summary>
        /// Called when the serial text box receives focused to select all the text.
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/> representing the click event or null reference (Nothing in
        /// VB.NET) if no arguments were provided.
        /// </param>
        private void OnSerialBoxFocused(object sender, EventArgs e)
        {
            // Selects all text on focus, so a pasted key replaces the old one.
            _licenseKeyText.SelectAll();
        }

        /// <summary>
        /// Called when the page has been loaded
        /// </summary>
        /// <param name="sender">
        /// The object sending the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="EventArgs"/> representing the click event or null reference (Nothing in
        /// VB.NET) if no arguments were provided.
        /// </param>
        private void OnPageLoad(object sender, EventArgs e)
        {
            _text.AllowDrop = true;
            _text.DragEnter += OnDragEnter;
            _text.DragDrop += OnDragDrop;

            _contactLabel.Visible = false;
            _progress.Visible = false;

            Description = BraneRix.CommonStrings.Strings.ActivateLicenseDescription;
            Title = BraneRix.CommonStrings.Strings.ActivateLicensePageTitle;

            // Stops the validation thread when the page is disposed.
            Disposed += OnDisposing;            
            // With no file name, the page starts by analysing the currently installed licence.
            ActivateLicenseFileInBackground();
        }

        #endregion Event Handlers

        #region Disposure

        /// <summary>
        /// Releases the managed and unmanaged resources used by this instance.
        /// </summary>
        /// <param name="disposing">
        /// <c>True</c> to release both managed and unmanaged resources; otherwise,
        /// <c>false</c>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicensingActivateFilePage));
            this._licensePanel = new Panel();
            this._text = new RichTextBox();
            this._licenseKeyText = new TextBox();
            this._inputRegistrationLabel = new Label();
            this._registrationLabel = new Label();
            this.label1 = new Label();
            this._submitButton = new Button();
            this._browseButton = new Button();
            this._refreshButton = new Button();
            this._contactLabel = new Label();
            this._progress = new ProgressBar();
            this._licensePanel.SuspendLayout();
            this.SuspendLayout();
                                    
			this._licensePanel.AllowDrop = true;
			resources.ApplyResources(this._licensePanel, "_licensePanel");
			this._licensePanel.BorderStyle = BorderStyle.FixedSingle;
			this._licensePanel.Controls.Add(this._text);
			this._licensePanel.Name = "_licensePanel";
			this._text.BorderStyle = BorderStyle.None;
			resources.ApplyResources(this._text, "_text");
			this._text.EnableAutoDragDrop = true;
			this._text.Name = "_text";
			this._text.ReadOnly = true;
			this._text.Text = BraneRix.CommonStrings.Strings.None;

			resources.ApplyResources(this._licenseKeyText, "_licenseKeyText");
			this._licenseKeyText.Name = "_licenseKeyText";
			this._licenseKeyText.TextChanged += this.OnSerialTextChanged;
			this._licenseKeyText.GotFocus += this.OnSerialBoxFocused;

            resources.ApplyResources(this._inputRegistrationLabel, "_inputRegistrationLabel");
            this._inputRegistrationLabel.BackColor = Color.Transparent;
			this._inputRegistrationLabel.MaximumSize = new Size(251, 52);
			this._inputRegistrationLabel.Name = "_inputRegistrationLabel";

			resources.ApplyResources(this._registrationLabel, "_registrationLabel");
			this._registrationLabel.BackColor = Color.Transparent;
			this._registrationLabel.MaximumSize = new Size(251, 52);
			this._registrationLabel.Name = "_registrationLabel";

			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = Color.Transparent;
			this.label1.MaximumSize = new Size(251, 52);
			this.label1.Name = "label1";

            resources.ApplyResources(this._submitButton, "_submitButton");            
			this._submitButton.Name = "_submitButton";
			this._submitButton.UseVisualStyleBackColor = true;
			this._submitButton.Click += this.OnSubmitToServer;

			resources.ApplyResources(this._browseButton, "_browseButton");
			this._browseButton.Name = "_browseButton";
			this._browseButton.UseVisualStyleBackColor = true;
			this._browseButton.Click += this.OnBrowseClick;

			resources.ApplyResources(this._refreshButton, "_refreshButton");
			this._refreshButton.Name = "_refreshButton";
			this._refreshButton.UseVisualStyleBackColor = true;
			this._refreshButton.Click += this.OnClickRefresh;

			resources.ApplyResources(this._contactLabel, "_contactLabel");
			this._contactLabel.Name = "_contactLabel";

            resources.ApplyResources(this._progress, "_progress");
            this._progress.Name = "_progress";
            this._progress.Style = ProgressBarStyle.Marquee;

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this._contactLabel);
			this.Controls.Add(this._progress);
			this.Controls.Add(this._refreshButton);
			this.Controls.Add(this._browseButton);
			this.Controls.Add(this._submitButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._licenseKeyText);
			this.Controls.Add(this._inputRegistrationLabel);
			this.Controls.Add(this._registrationLabel);
			this.Controls.Add(this._licensePanel);
			this.Name = "LicensingActivateFilePage";
			this.Load += this.OnPageLoad;
			this._licensePanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion

        #region Fields

        /// <summary>
        /// Holds the single running validation thread. It is null when no validation is running.
        /// </summary>
        private System.Threading.Thread _validatingLicenseThread;
        private string _fileName;
        private bool _licenseIsValid;
        private bool _licenseIsSigned;
        private bool _licenseActivated;
        /// <summary>
        /// RTF summary built on the worker thread and shown by OnActivated.
        /// </summary>
        private string _content;
        /// <summary>
        /// Null or empty means no confirmation prompt, and no check against the default licence
        /// file.
        /// </summary>
        private readonly string _confirmationMessage;

        private IContainer components;
        private Panel _licensePanel;
        private RichTextBox _text;
        private TextBox _licenseKeyText;
        private Label _inputRegistrationLabel;
        private Label _registrationLabel;
        private Label label1;
        private Button _submitButton;
        private Button _browseButton;
        private Button _refreshButton;
        private Label _contactLabel;
        private ProgressBar _progress;
        #endregion Fields
    }
}
