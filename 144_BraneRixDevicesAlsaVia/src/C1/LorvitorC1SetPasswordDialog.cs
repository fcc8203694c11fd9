/*
 * Lets the user set or clear a password on a device reached at a given URI, hashing the typed
 * passwords and sending them through C1NetworkCommunication. The text-box and checkbox handlers
 * keep the set button enabled only when the new and confirm entries match, or when clearing is
 * chosen. The click handler sends both hashes and maps the returned code either to closing with OK
 * or to an error icon. HashedPassword exposes the hash of the new password to the caller after the
 * dialog closes.
 */
using System;
using System.Windows.Forms;
using QuadeZo.QuadeZo.C1;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using QuadeZo.QuadeZo;

using System.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;

namespace BraneRix.Devices.AlsaVia.C1
{
  public partial class LorvitorC1SetPasswordDialog : DeviceManagementBaseDialog
  {
    private readonly string _c1Serial;
    private readonly Uri _c1Uri;
    /// <summary>
    /// Hash of the new password text, assigned before the device call, so it holds the last
    /// attempted value whatever the call returns.
    /// </summary>
    private string _hashedHashedPassword;

    public LorvitorC1SetPasswordDialog(string c1Serial, bool showPreviousPassword,
      Uri c1Uri)
    {
      _c1Serial = c1Serial;
      _c1Uri = c1Uri;

      InitializeComponent();

      // The current-password row and the clear option are shown or hidden together, and are shown
      // only when the caller passes true.
      _currentPasswordLabel.Visible =
        _currentPasswordTextbox.Visible = showPreviousPassword;

      _clearPasswordLabel.Visible =
        _clearPasswordCheckbox.Visible = showPreviousPassword;

    }

    public string HashedPassword
    {
      get { return _hashedHashedPassword; }
    }

    private void _setPasswordButton_Click(object sender, EventArgs e)
    {

      var currentPasswordHash = C1Authorization.GetContentSha256( _currentPasswordTextbox.Text );
      _hashedHashedPassword = C1Authorization.GetContentSha256( _newPasswordTextbox.Text );
      try
      {
        // A new communication object is built on each click from the current password's hash, and
        // SetC1Password receives the new hash.
        var ret = new C1NetworkCommunication( _c1Uri, _c1Serial, currentPasswordHash ).SetC1Password( _hashedHashedPassword );
        switch (ret)
        {
          case ReturnCode.Success:
            DialogResult = DialogResult.OK;
            break;

          case ReturnCode.NotConnected:
            errorProvider1.SetError( _currentPassworErrorProviderPlaceHolder, Lorvitor.CommonStrings.Strings.LorvitorC1NotFound );
            break;

          // Any return code other than Success and NotConnected is reported as an incorrect
          // password.
          default:
            errorProvider1.SetError( _currentPassworErrorProviderPlaceHolder, Strings.IncorrectPassword );
            break;
        }
      }
      catch ( Exception ex )
      {
        // Errors from the call are shown beside the current-password row rather than thrown, so
        // the dialog stays open for another try.
        errorProvider1.SetError( _currentPassworErrorProviderPlaceHolder, ex.Message );
      }
    }

    private void ValidatePasswords(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Clearing needs no typed entries, so the button is enabled without looking at the text
      // boxes.
      if( _clearPasswordCheckbox.Checked )
      {
        _setPasswordButton.Enabled = true;
        return;
      }

      // e.Cancel is never set, so focus can always leave the box; only the button state and the
      // error icon change.
      if (!string.IsNullOrEmpty(_confirmPasswordTextbox.Text))
      {
        if (_newPasswordTextbox.Text == _confirmPasswordTextbox.Text)
        {
          _setPasswordButton.Enabled = true;
          this.errorProvider1.Clear();
          return;
        }

        errorProvider1.SetError(_confirmPassworErrorProviderPlaceHolder, Strings.PasswordsDoNotMatch);
        _setPasswordButton.Enabled = false;
        return;
      }

      _setPasswordButton.Enabled = false;
      errorProvider1.Clear();
    }

    private void _confirmPasswordTextbox_TextChanged(object sender, EventArgs e)
    {
      if (!string.IsNullOrEmpty(_confirmPasswordTextbox.Text) &&
        _newPasswordTextbox.Text == _confirmPasswordTextbox.Text)
      {
        _setPasswordButton.Enabled = true;
      }
      else
      {
        _setPasswordButton.Enabled = false;
      }

      this.errorProvider1.Clear();
    }

    private void _clearPasswordCheckbox_CheckedChanged(object sender, EventArgs e)
    {
      var enabled = !_clearPasswordCheckbox.Checked;
      _newPasswordTextbox.Enabled = enabled;
      _confirmPasswordTextbox.Enabled = enabled;

      // Both entries are emptied whichever way the box is toggled, then validation runs again so
      // the button state follows the new mode.
      _newPasswordTextbox.Text = "";
      _confirmPasswordTextbox.Text = "";

      ValidatePasswords( sender, new System.ComponentModel.CancelEventArgs() );
    }
  }
}
