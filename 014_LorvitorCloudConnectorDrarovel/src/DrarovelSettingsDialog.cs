/*
 * Collects the server URL, user, password and download folder, and checks the credentials against
 * the server before closing on OK. Each text edit re-checks whether OK may be enabled. OnOkClicked
 * disables the inputs and calls TestConnection, which creates a Client and keeps it in _client; on
 * success the token is then read from that same client. On failure a message box is shown and the
 * dialog stays open.
 */
using System;
using System.Windows.Forms;
using Lorvitor.CloudConnector.Drarovel.Resources;
using BraneRix.CommonStrings;

namespace Lorvitor.CloudConnector.Drarovel
{
	public partial class DrarovelSettingsDialog : Form
	{
		/// <summary>
		/// Set by TestConnection and read straight after it in OnOkClicked to fetch the token; null
		/// until OK is first clicked.
		/// </summary>
		Client _client;
		public DrarovelSettingsDialog()
		{
			InitializeComponent();
		}

		public string DownloadLocation
		{
			get
			{
				return _downloadLocationTextBox.Text;
			}
			set
			{
				_downloadLocationTextBox.Text = value;
			}
		}

		public string User
		{
			get
			{
				return _userTextBox.Text;
			}
			set
			{
				_userTextBox.Text = value;
			}
		}

		public string Password
		{
			get
			{
				return _passwordTextBox.Text;
			}
			set
			{
				_passwordTextBox.Text = value;
			}
		}

		public string ServerURL
		{
			get
			{
				return _serverUrlTextBox.Text;
			}
			set
			{
				_serverUrlTextBox.Text = value;
			}
		}

		/// <summary>
		/// Filled only after a successful authentication in OnOkClicked, so callers should read it
		/// once the dialog has returned OK.
		/// </summary>
		public string Token { get; set; }

		private void OnTextChanged(object sender, EventArgs e)
		{
			_okButton.Enabled = OkCanBeEnabled;
		}

		private bool OkCanBeEnabled
		{
			get
			{
				// The password is not checked here, so OK can be enabled while the password is
				// empty.
				return !String.IsNullOrEmpty(_userTextBox.Text) &&
							 !String.IsNullOrEmpty(_downloadLocationTextBox.Text) &&
							 !String.IsNullOrEmpty(_serverUrlTextBox.Text);
			}
		}

		private static string GetAuthenticationMessage(ConnectionCode responce)
		{
			string message = "";

			// Any code other than Ok or AuthenticationFailure, including the NoResponse that
			// TestConnection returns after an exception, gives the unresponsive-server message.
			if (responce == ConnectionCode.Ok)
				message = Strings.AuthenticationSuccessfull;
			else if (responce == ConnectionCode.AuthenticationFailure)
				message = Strings.DRAROVELAuthenticationFailed;
			else
				message = Strings.DRAROVELServerUnresponsive;
			return message;
		}

		private ConnectionCode TestConnection(string serverURL, string user, string password)
		{
			try
			{
				_client = new Client(serverURL, DrarovelConstants.DefaultDrarovelDownloadLocation);
				var response = _client.Authenticate(user, password);
				return response;
			}
			catch (Exception)
			{
				// Any exception while creating the client or authenticating becomes NoResponse, so
				// the caller only ever gets a code.
				return ConnectionCode.NoResponse;
			}
		}

		private void SetEnabled(bool enabled)
		{
			_spinnerBox.Visible = !enabled;
			_authenticatingLabel.Visible = !enabled;

			_userTextBox.Enabled = enabled;
			_passwordTextBox.Enabled = enabled;
			_downloadLocationTextBox.Enabled = enabled;
			_serverUrlTextBox.Enabled = enabled;

			// When the inputs are enabled again, OK still stays disabled unless the required
			// fields are filled.
			_okButton.Enabled = enabled && OkCanBeEnabled;
			_browseButton.Enabled = enabled;
			_cancelButton.Enabled = enabled;
		}

		private void OnOkClicked(object sender, EventArgs e)
		{
			try
			{
				SetEnabled(false);

				// Overrides the OK button's DialogResult, so the early return on failure leaves
				// the dialog open.
				DialogResult = DialogResult.None;

				var code = TestConnection(ServerURL, User, Password);
				if (code != ConnectionCode.Ok)
				{
					string responce = GetAuthenticationMessage(code);
					MessageBox.Show(this, responce, Strings.Authentication, MessageBoxButtons.OK);

					return;
				}

				// Note: We cannot use the internal login of the client, but have to use the explicit login url, otherwise the login
				// and token do not fit together
				Token = _client.Connection.GetAuthentication(_client.Urls.Login);
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Runs after success, failure or exception, and hides the spinner and label again.
				SetEnabled(true);
			}
		}

		private void _browseButton_Click(object sender, EventArgs e)
		{
			var dialog = new FolderBrowserDialog();
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				DownloadLocation = dialog.SelectedPath;
			}
		}
	}
}
