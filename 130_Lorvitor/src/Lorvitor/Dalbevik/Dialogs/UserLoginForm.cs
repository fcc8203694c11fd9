/*
 * Shows a borderless, always-on-top login dialog that collects a user name and password and passes
 * them to an async check supplied by the caller. The constructor restyles the designer-built
 * controls and prefills the user name. Signing in, by click or by Enter through AcceptButton,
 * locks the inputs and shows a spinner while awaiting the check. It then either closes with
 * DialogResult.OK or unlocks the inputs and shows the error. The three bordered panels share
 * panel_Paint, which outlines each panel in its ForeColor, so the focus and hover handlers
 * recolour a border just by setting ForeColor.
 */
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using log4net;
using Lorvitor.CommonImages;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace Lorvitor.Dalbevik.Dialogs
{
    public class UserLoginForm : Form
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(UserLoginForm));
        private const float _borderWeight = 1.5f;
        private const float _arrowWeight = 3;
        /// <summary>
        /// Win32 edit-control message that sets the grey placeholder text, sent to both text boxes
        /// at the end of the constructor.
        /// </summary>
        private const int EM_SETCUEBANNER = 0x1501;

        private readonly Color _defaultBorderColor = Colors.Black.FortyPercent;
        private readonly Color _activeBorderColor = Colors.Blue.SixtyPercent;
        private readonly Color _textBoxTextColor = Colors.Black.EightyPercent;

        private System.Func<string, string, Task<bool>> _checkUserCredentialsAsync;

        private IContainer components;
        private DialogXButton _closeButton;
        private PictureBox pictureBox2;
        private Label _signInLabel;
        private Panel _userNamePanel;
        private FlowLayoutPanel _passwordPanel;
        private TextBox _userNameTextBox;
        private Button _showPasswordButton;
        private TextBox _passwordTextBox;
        private ImageList _passwordButtonImages;
        private Button _signInButton;
        private FlowLayoutPanel _signInPanel;
        private Label _errorLabel;
        private PictureBox _spinnerPictureBox;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);

        public UserLoginForm(string initialDomain, string initialUser, System.Func<string, string, Task<bool>> checkCredentialsAsync)
        {
            InitializeComponent();
            _checkUserCredentialsAsync = checkCredentialsAsync;

            _signInLabel.Font = Fonts.MicrosoftSansSerif.Bold.Px12;
            _signInLabel.ForeColor = Colors.Black.EightyPercent;
            _closeButton.ForeColor = Colors.Black.SixtyPercent;
            _closeButton.OverColor = Colors.LorvitorBlue.EightyPercent;

            _userNamePanel.ForeColor = _defaultBorderColor;
            _passwordPanel.ForeColor = _defaultBorderColor;
            _signInPanel.ForeColor = _defaultBorderColor;

            _showPasswordButton.ImageIndex = 0;

            _signInButton.Font = Fonts.MicrosoftSansSerif.Regular.Px12;
            _signInButton.ForeColor = _textBoxTextColor;

            _signInLabel.Text = Strings.LogIn;
            _signInButton.Text = Strings.LogIn;

            _userNameTextBox.ForeColor = _textBoxTextColor;
            _passwordTextBox.ForeColor = _textBoxTextColor;
            _userNameTextBox.Font = Fonts.MicrosoftSansSerif.Regular.Px12;
            _passwordTextBox.Font = Fonts.MicrosoftSansSerif.Regular.Px12;

            _errorLabel.ForeColor = Colors.Red.EightyPercent;
            _errorLabel.Text = Strings.CredentialsNotValidTryAgain;
            _errorLabel.Visible = false;

            // Right-aligns the sign-in panel with the password panel. With the button at its 102
            // px minimum width, the panel is 114 wide and starts at 388 - 114 = 274.
            _signInPanel.Width = _signInButton.Width + 12;
            _signInPanel.Location = new Point(_passwordPanel.Right - _signInPanel.Width, _signInPanel.Location.Y);

            // Fixes the error label's width so its text wraps in the space left of the sign-in
            // panel. With the numbers above, this is 355 - 114 - 1 = 240; a maximum height of 0
            // leaves the height unlimited.
            var maxWidth = _passwordPanel.Width - _signInPanel.Width - 1;
            _errorLabel.MinimumSize = new Size(maxWidth, 90);
            _errorLabel.MaximumSize = new Size(maxWidth, 0);

            _spinnerPictureBox.Image = Images.MovingSpinner.ToImage();
            _spinnerPictureBox.Visible = false;
            // Puts the spinner 5 px inside the error label's right edge, next to the sign-in
            // panel.
            _spinnerPictureBox.Location = new Point(_errorLabel.Right - _spinnerPictureBox.Width - 5, _spinnerPictureBox.Location.Y);

            // If a user is known, focus starts in the password box; otherwise it starts in the
            // user name box.
            if (!string.IsNullOrEmpty(initialUser))
            {
                if (!string.IsNullOrEmpty(initialDomain))
                    _userNameTextBox.Text = initialDomain + @"\" + initialUser;
                else
                    _userNameTextBox.Text = initialUser;
                ActiveControl = _passwordTextBox;
            }
            else
            {
                ActiveControl = _userNameTextBox;
            }

            // Reading Handle creates the native window if needed, which the message requires.
            SendMessage(_userNameTextBox.Handle, EM_SETCUEBANNER, 0, Strings.Username);
            SendMessage(_passwordTextBox.Handle, EM_SETCUEBANNER, 0, Strings.Password);
        }

        private void panel_Paint(object sender, PaintEventArgs e)
        {
            var panel = sender as Panel;
            if (panel != null)
            {
                var rect = panel.ClientRectangle;
                // Insets the outline by the ceiling of the arrow weight, 3 px on every side, so a
                // 355x54 panel gets a 349x48 rounded rectangle.
                var weight = (int)Math.Ceiling(_arrowWeight);
                rect.Inflate(-weight, -weight);
                using (var brush = new SolidBrush(panel.ForeColor))
                using (var pen = new Pen(brush, _borderWeight))
                    e.Graphics.DrawRoundedRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height, 4);
            }
        }

        private void _showPasswordButton_Click(object sender, EventArgs e)
        {
            _passwordTextBox.UseSystemPasswordChar = !_passwordTextBox.UseSystemPasswordChar;
            // Alternates the image index between 0 and 1 in step with the masking flag; index 0
            // goes with the masked state the form starts in.
            _showPasswordButton.ImageIndex = (_showPasswordButton.ImageIndex + 1) % 2;
        }

        private void _signInButton_Paint(object sender, PaintEventArgs e)
        {
            var rect = _signInButton.Bounds;
            // Builds a square at the button's right end. For a 102x32 button at (5,5) that is X =
            // 5 + 102 - 32 + 1 = 76, Y = 8, 16x16. The three lines are a horizontal shaft and two
            // diagonals meeting at the right midpoint.
            var arrowRect = new Rectangle(rect.X + rect.Width - rect.Height + 1, rect.Y + 3, rect.Height - 16, rect.Height - 16);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var pen = new Pen(Colors.Blue.SixtyPercent, _arrowWeight))
            {
                e.Graphics.DrawLine(pen, arrowRect.X, arrowRect.Y + arrowRect.Height / 2, arrowRect.X + arrowRect.Width, arrowRect.Y + arrowRect.Height / 2);
                e.Graphics.DrawLine(pen, arrowRect.X + arrowRect.Width / 2, arrowRect.Bottom, arrowRect.Right, arrowRect.Y + arrowRect.Height / 2);
                e.Graphics.DrawLine(pen, arrowRect.X + arrowRect.Width / 2, arrowRect.Top, arrowRect.Right, arrowRect.Y + arrowRect.Height / 2);
            }
        }

        private void _userNameTextBox_Enter(object sender, EventArgs e)
        {
            // Typing again hides any earlier failure message.
            _errorLabel.Visible = false;
            _userNamePanel.ForeColor = _activeBorderColor;
        }

        private void _userNameTextBox_Leave(object sender, EventArgs e)
        {
            _userNamePanel.ForeColor = _defaultBorderColor;
        }

        private void _passwordTextBox_Enter(object sender, EventArgs e)
        {
            _errorLabel.Visible = false;
            _passwordPanel.ForeColor = _activeBorderColor;
        }

        private void _passwordTextBox_Leave(object sender, EventArgs e)
        {
            _passwordPanel.ForeColor = _defaultBorderColor;
        }

        private void _signInButton_MouseEnter(object sender, EventArgs e)
        {
            _signInPanel.ForeColor = _activeBorderColor;
        }

        private void _signInButton_MouseLeave(object sender, EventArgs e)
        {
            _signInPanel.ForeColor = _defaultBorderColor;
        }

        private async void _signInButton_Click(object sender, EventArgs e)
        {
            // Masks the password again before submitting, through the toggle handler so the eye
            // image stays in step.
            if (!_passwordTextBox.UseSystemPasswordChar)
                _showPasswordButton_Click(null, null);

            _spinnerPictureBox.Visible = true;
            _errorLabel.Visible = false;
            // Disabling the panels also disables the controls inside them, so no second sign-in
            // can start during the await.
            _userNamePanel.Enabled = _passwordPanel.Enabled = _signInPanel.Enabled = false;

            bool valid;
            try
            {
                valid = await _checkUserCredentialsAsync(_userNameTextBox.Text, _passwordTextBox.Text);
            }
            catch (Exception ex)
            {
                _logger.Error("Credential check failed.", ex);
                valid = false;
            }

            _spinnerPictureBox.Visible = false;
            if (valid)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                _userNamePanel.Enabled = _passwordPanel.Enabled = _signInPanel.Enabled = true;
                // Red marks the failed attempt until a box's Enter handler recolours that border.
                _userNamePanel.ForeColor = _passwordPanel.ForeColor = Colors.Red.SixtyPercent;
                _errorLabel.Visible = true;
            }
        }

        private void UserLoginForm_Paint(object sender, PaintEventArgs e)
        {
            // One pixel less than the size keeps the 1 px outline's right and bottom edges inside
            // the form.
            var borderRect = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var pen = new Pen(Colors.Black.TwentyPercent, 1f))
                e.Graphics.DrawRectangle(pen, borderRect);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the password button's ImageList.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. Where a property is set more than once, the last value
        /// holds, and the constructor later replaces several fonts, colours, texts and error-label
        /// sizes.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(UserLoginForm));
            pictureBox2 = new PictureBox();
            _signInLabel = new Label();
            _userNamePanel = new Panel();
            _userNameTextBox = new TextBox();
            _passwordPanel = new FlowLayoutPanel();
            _showPasswordButton = new Button();
            _passwordButtonImages = new ImageList(components);
            _passwordTextBox = new TextBox();
            _signInButton = new Button();
            _signInPanel = new FlowLayoutPanel();
            _errorLabel = new Label();
            _spinnerPictureBox = new PictureBox();
            _closeButton = new DialogXButton();
            ((ISupportInitialize)pictureBox2).BeginInit();
            _userNamePanel.SuspendLayout();
            _passwordPanel.SuspendLayout();
            _signInPanel.SuspendLayout();
            ((ISupportInitialize)_spinnerPictureBox).BeginInit();
            SuspendLayout();

            pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.Location = new Point(58, 58);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(305, 46);
            pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox2.TabStop = false;

            _signInLabel.AutoSize = true;
            _signInLabel.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            _signInLabel.ForeColor = Color.FromArgb(64, 64, 64);
            _signInLabel.Location = new Point(173, 158);
            _signInLabel.Name = "_signInLabel";
            _signInLabel.Size = new Size(75, 24);
            _signInLabel.TabStop = false;
            _signInLabel.Text = "Sign In";
            _signInLabel.TextAlign = ContentAlignment.TopCenter;

            _userNamePanel.Controls.Add(_userNameTextBox);
            _userNamePanel.ForeColor = SystemColors.ControlText;
            _userNamePanel.Location = new Point(33, 222);
            _userNamePanel.Name = "_userNamePanel";
            _userNamePanel.Padding = new Padding(0);
            _userNamePanel.Size = new Size(355, 54);
            _userNamePanel.TabStop = false;
            _userNamePanel.Paint += panel_Paint;

            _userNameTextBox.BorderStyle = BorderStyle.None;
            _userNameTextBox.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _userNameTextBox.Location = new Point(10, 17);
            _userNameTextBox.Name = "_userNameTextBox";
            _userNameTextBox.Size = new Size(338, 26);
            _userNameTextBox.TabIndex = 0;
            _userNameTextBox.Multiline = true;
            _userNameTextBox.Enter += _userNameTextBox_Enter;
            _userNameTextBox.Leave += _userNameTextBox_Leave;

            _passwordPanel.Controls.Add(_showPasswordButton);
            _passwordPanel.Controls.Add(_passwordTextBox);
            _passwordPanel.FlowDirection = FlowDirection.RightToLeft;
            _passwordPanel.Location = new Point(33, 313);
            _passwordPanel.Name = "_passwordPanel";
            _passwordPanel.Padding = new Padding(2, 6, 2, 2);
            _passwordPanel.Size = new Size(355, 54);
            _passwordPanel.TabStop = false;
            _passwordPanel.WrapContents = false;
            _passwordPanel.Paint += panel_Paint;

            _showPasswordButton.FlatAppearance.BorderSize = 0;
            _showPasswordButton.FlatStyle = FlatStyle.Flat;
            _showPasswordButton.ImageIndex = 0;
            _showPasswordButton.ImageList = _passwordButtonImages;
            _showPasswordButton.Location = new Point(308, 7);
            _showPasswordButton.Name = "_showPasswordButton";
            _showPasswordButton.Size = new Size(40, 40);
            _showPasswordButton.TabStop = false;
            _showPasswordButton.UseVisualStyleBackColor = true;
            _showPasswordButton.Click += _showPasswordButton_Click;

            _passwordButtonImages.ImageStream = (ImageListStreamer)resources.GetObject("_passwordButtonImages.ImageStream");
            _passwordButtonImages.TransparentColor = Color.Transparent;
            _passwordButtonImages.Images.SetKeyName(0, "PasswordEye.png");
            _passwordButtonImages.Images.SetKeyName(1, "PasswordEyeNo.png");

            _passwordTextBox.Anchor = AnchorStyles.None;
            _passwordTextBox.BorderStyle = BorderStyle.None;
            _passwordTextBox.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _passwordTextBox.Location = new Point(10, 17);
            _passwordTextBox.Name = "_passwordTextBox";
            _passwordTextBox.Size = new Size(292, 24);
            _passwordTextBox.TabIndex = 1;
            _passwordTextBox.UseSystemPasswordChar = true;
            _passwordTextBox.MinimumSize = _passwordTextBox.Size;
            _passwordTextBox.Enter += _passwordTextBox_Enter;
            _passwordTextBox.Leave += _passwordTextBox_Leave;

            _signInButton.BackgroundImageLayout = ImageLayout.Zoom;
            _signInButton.FlatAppearance.BorderColor = Color.White;
            _signInButton.FlatAppearance.BorderSize = 0;
            _signInButton.FlatAppearance.MouseDownBackColor = Color.White;
            _signInButton.FlatAppearance.MouseOverBackColor = Color.White;
            _signInButton.FlatStyle = FlatStyle.Flat;
            _signInButton.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _signInButton.ForeColor = Color.DimGray;
            _signInButton.ImageAlign = ContentAlignment.MiddleRight;
            _signInButton.Location = new Point(5, 5);
            _signInButton.Name = "_signInButton";
            _signInButton.AutoSize = true;
            _signInButton.Padding = new Padding(0, 0, 18, 0);
            _signInButton.MinimumSize = new Size(102, 32);
            _signInButton.TabIndex = 2;
            _signInButton.TextAlign = ContentAlignment.MiddleLeft;
            _signInButton.UseVisualStyleBackColor = true;
            _signInButton.Click += _signInButton_Click;
            _signInButton.Paint += _signInButton_Paint;
            _signInButton.MouseEnter += _signInButton_MouseEnter;
            _signInButton.MouseLeave += _signInButton_MouseLeave;

            _signInPanel.Controls.Add(_signInButton);
            _signInPanel.FlowDirection = FlowDirection.RightToLeft;
            _signInPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _signInPanel.Location = new Point(276, 404);
            _signInPanel.Padding = new Padding(2);
            _signInPanel.Name = "_signInPanel";
            _signInPanel.Size = new Size(112, 42);
            _signInPanel.TabStop = false;
            _signInPanel.Paint += panel_Paint;

            _errorLabel.AutoSize = true;
            _errorLabel.BackColor = Color.Transparent;
            _errorLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            _errorLabel.ForeColor = Color.LightCoral;
            _errorLabel.Location = new Point(35, 375);
            _errorLabel.MaximumSize = new Size(242, 0);
            _errorLabel.MinimumSize = new Size(0, 90);
            _errorLabel.Name = "_errorLabel";
            _errorLabel.AutoSize = true;
            _errorLabel.MinimumSize = new Size(240, 90);
            _errorLabel.MaximumSize = new Size(240, 90);
            _errorLabel.TabStop = false;
            _errorLabel.Text = "The login could not be validated - please check and try again. You may need your full domain name.";
            _errorLabel.TextAlign = ContentAlignment.MiddleLeft;

            _spinnerPictureBox.Location = new Point(247, 416);
            _spinnerPictureBox.Name = "_spinnerPictureBox";
            _spinnerPictureBox.Size = new Size(20, 20);
            _spinnerPictureBox.TabStop = false;

            _closeButton.BackColor = Color.White;
            _closeButton.DefaultWeight = 2.5f;
            _closeButton.DialogResult = DialogResult.Cancel;
            _closeButton.FlatAppearance.BorderSize = 0;
            _closeButton.FlatStyle = FlatStyle.Flat;
            _closeButton.ForeColor = Color.Gray;
            _closeButton.Location = new Point(397, 2);
            _closeButton.Margin = new Padding(3, 2, 2, 3);
            _closeButton.Name = "_closeButton";
            _closeButton.OverColor = Color.RoyalBlue;
            _closeButton.OverWeight = 4f;
            _closeButton.Padding = new Padding(5);
            _closeButton.Size = new Size(20, 20);
            _closeButton.TabStop = false;
            _closeButton.UseVisualStyleBackColor = false;

            TopMost = true;
            AcceptButton = _signInButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = _closeButton;
            ClientSize = new Size(420, 480);
            Controls.Add(_errorLabel);
            Controls.Add(_spinnerPictureBox);
            Controls.Add(_signInPanel);
            Controls.Add(_passwordPanel);
            Controls.Add(_userNamePanel);
            Controls.Add(_signInLabel);
            Controls.Add(pictureBox2);
            Controls.Add(_closeButton);
            FormBorderStyle = FormBorderStyle.None;
            Name = "UserLoginForm";
            Padding = new Padding(0, 40, 0, 0);
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Paint += UserLoginForm_Paint;
            ((ISupportInitialize)pictureBox2).EndInit();
            _userNamePanel.ResumeLayout(false);
            _userNamePanel.PerformLayout();
            _passwordPanel.ResumeLayout(false);
            _passwordPanel.PerformLayout();
            _signInPanel.ResumeLayout(false);
            ((ISupportInitialize)_spinnerPictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
