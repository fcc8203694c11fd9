using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.UI.Forms.Settings
{
    public partial class LorvitorUpgrade : System.Windows.Forms.Form
    {
        /// <summary>
        /// Number of dash separated parts of the License Key code when the key has expiration parts
        /// </summary>
        private const int KeyCodeWithExpirationParts = 2;

        /// <summary>
        /// Number of dash separated parts of the License Key code when the key has no expiration parts
        /// </summary>
        private const int KeyCodeWithOutExpirationParts = 8;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _identifierLabel;
        private System.Windows.Forms.TextBox _identifier;
        private System.Windows.Forms.TextBox _keyCode;
        private System.Windows.Forms.Label _keyCodeLabel;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.LinkLabel _headerLabel;
        private System.Windows.Forms.Button _copyButton;
        private ErrorProvider _keyCodeError;

        internal LorvitorUpgrade()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Gets the License Key.
        /// </summary>
        /// <value>The License Key of activation.</value>
        internal string KeyCode
        {
            get
            {
                // Recomputed from the text box on every read; nothing is cached.
                return FormatKeyCode(_keyCode.Text);
            }
        }

        private void OnKeyCodeTextChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
        }

        private void UpdateControls()
        {
            // A result above zero counts as a valid key, and OK is enabled only then.
            int option = LicenseUtilities.ExtractOption(KeyCode);

            this.SuspendLayout();

            if (option > 0)
            {
                _okButton.Enabled = true;
            }

            if (option <= 0)
            {
                _okButton.Enabled = false;
            }

            // Check for a valid length key
            if (KeyCode.Length >= (8 + 8) && option <= 0)
            {
                // An invalid key is flagged only once it reaches 16 characters, so a half-typed
                // key just keeps OK disabled.
                _keyCodeError.SetError(_keyCode, Strings.InvalidActivationCode);
            }
            else
            {
                _keyCodeError.Clear();
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// The method ensures the entered key is in required format so it can be processed later.
        /// A key with expiration data (two dash separated parts) is made upper case;
        /// a key of eight dash separated sections has its dashes removed and is made upper case.
        /// Any other key is returned unchanged.
        /// </summary>
        /// <param name="keyCode">The entered key.</param>
        /// <returns>The formatted key.</returns>
        public static string FormatKeyCode(string keyCode)
        {
            // With eight groups, "AAAA-BBBB-CCCC-DDDD-EEEE-FFFF-GGGG-HHHH" becomes
            // "AAAABBBBCCCCDDDDEEEEFFFFGGGGHHHH". A two-part key longer than 16 characters keeps
            // its dash. A key with no dash is a single part and is returned as typed.
            string[] keys = keyCode.Split('-');

            // Check if it is keyCode with expiration data
            if ((keys.Length == KeyCodeWithExpirationParts) && (keyCode.Length > 16))
            {
                return keyCode.ToUpper();
            }
            if (keys.Length == KeyCodeWithOutExpirationParts)
            {
                return keyCode.Replace("-", "").ToUpper();
            }
            return keyCode;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            var id = new HexNumberSeries();
            // The identifier joins the MAC addresses with the assembly revision, so a build with a
            // different revision shows a different identifier.
            id.Add(ThisPC.Instance.MacAddresses.ToShortHexString());
            id.Add((long)Assembly.GetExecutingAssembly().GetName().Version.Revision);

            _identifier.Text = id.ToString();

            // The existing links are replaced, so only the matched host name is clickable. If the
            // localised text lacks it, no link or handler is added.
            _headerLabel.Links.Clear();
            var match = Regex.Match(_headerLabel.Text, @"license\.telmetec\.com");
            if ( match.Success )
            {
                var link = new LinkLabel.Link(match.Index, match.Length);
                _headerLabel.Links.Add(link);
                _headerLabel.LinkClicked += OnHyperlinkClicked;
            }
        }

        private void OnHyperlinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://license.telmetec.com");
        }

        private void OnClickCopy(object sender, EventArgs e)
        {
            Clipboard.SetText(_identifier.Text);
        }

        private void OnKeyCodeKeyPressed(object sender, KeyPressEventArgs e)
        {
            // This affects typed keys only; pasted text is not upper-cased here.
            e.KeyChar = Char.ToUpper(e.KeyChar);
        }
    }
}
