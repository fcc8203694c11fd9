/*
 * Shows a blue information notice, with white text and icons, announcing that a user joined the
 * scoring. The user name and id are given at construction.
 */
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;

namespace BraneRix.UI.Forms.Controls
{
    public class UserInformationControl : CloudInformationControl
    {
        public string UserName { get; }
        public string UserId { get; }

        public UserInformationControl(string userName, string userId)
        {
            UserName = userName;
            UserId = userId;

            Initialize();
        }

        override protected void SetStyle()
        {
            _closePictureBox.Image = Images.White_X;
            // The message joins UserName with fixed text. A null name gives just the suffix, since
            // C# string concatenation treats null as empty.
            _connectionString.Text = UserName + " joined the scoring";
            _connectionString.ForeColor = Colors.Cloud.WhiteFont;
            _statusPictureBox.Image = Images.White_Info;
            BackColor = Colors.Cloud.Blue;
        }
    }
}
