/*
 * Shows a cloud connection notice whose look depends on the ConnectionStatus fixed at
 * construction. SetStyle maps that status to a close icon, a message, a font colour, a status icon
 * and a background colour. Failed retries and a lost link share a yellow warning look with black
 * text and icons. A resumed link gets a green background with a white check.
 */
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel.Cloud;

namespace BraneRix.UI.Forms.Controls
{
    public class ConnectionInformationControl : CloudInformationControl
    {
        public ConnectionStatus Status { get; }

        public ConnectionInformationControl(ConnectionStatus status)
        {
            // Status is assigned before Initialize because SetStyle switches on it, and a
            // getter-only property can only be set in the constructor.
            Status = status;
            Initialize();
        }

        override protected void SetStyle()
        {
            // There is no default case: any other status matches nothing, so the control keeps the
            // images, text and colours it already had.
            switch (Status)
            {
                case ConnectionStatus.RetryingFailed:
                    _closePictureBox.Image = Images.Black_X;
                    _connectionString.Text = Strings.ConnectionErrorSaving;
                    _connectionString.ForeColor = Colors.Cloud.BlackFont;
                    _statusPictureBox.Image = Images.Black_Warning;
                    BackColor = Colors.Cloud.Yellow;
                    break;
                case ConnectionStatus.Lost:
                    _closePictureBox.Image = Images.Black_X;
                    _connectionString.ForeColor = Colors.Cloud.BlackFont;
                    _connectionString.Text = Strings.ConnectionLost;
                    _statusPictureBox.Image = Images.Black_Warning;
                    BackColor = Colors.Cloud.Yellow;
                    break;
                case ConnectionStatus.Resumed:
                    _closePictureBox.Image = Images.White_X;
                    _connectionString.ForeColor = Colors.Cloud.WhiteFont;
                    _connectionString.Text = Strings.ConnectionRestored;
                    _statusPictureBox.Image = Images.White_Check;
                    BackColor = Colors.Cloud.Green;
                    break;
            }
        }
    }
}
