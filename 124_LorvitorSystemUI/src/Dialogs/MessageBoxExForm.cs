/*
 * Shows a message dialog with a read-only rich-text message, optional expandable details, an icon
 * and up to three buttons whose labels and dialog results come from a MessageBoxButtons value. The
 * constructor stores its inputs and fills the text boxes, then runs SetupButtons, SetupIcon,
 * SetSizes and SetStartPosition in that order, so sizing sees the text box after the icon column
 * is handled. ShowExitApplication can rebuild the buttons afterwards to add a quit choice. When
 * the form is shown, focus goes to the button picked by the default-button setting. Ctrl+C,
 * Ctrl+Insert and the copy button put a plain-text summary on the clipboard.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.Language;
using Lorvitor.SystemUI.Images;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;

namespace Lorvitor.SystemUI.Dialogs
{
    public class MessageBoxExForm : Form
    {
        /// <summary>
        /// Button roles; GetDefaultText maps each one to its localized label.
        /// </summary>
        private enum ButtonKind
        {
            Ok,
            Cancel,
            Yes,
            No,
            Abort,
            Retry,
            Ignore,
            ExitApplication
        }

        /// <summary>
        /// Chooses which of btnButton1 to btnButton3 gets focus when the form is shown;
        /// SetupButtons changes it to Button2 when the quit option is added.
        /// </summary>
        private MessageBoxDefaultButton _defaultButton = MessageBoxDefaultButton.Button1;
        /// <summary>
        /// Counts the buttons made visible by the latest SetupButtons run.
        /// </summary>
        private int _numberOfButtons;

        private IContainer components;
        private readonly MessageBoxButtons _messageBoxButtons;
        private readonly MessageBoxIcon _messageBoxIcon = MessageBoxIcon.None;
        /// <summary>
        /// Set by ShowExitApplication and read only in the OK/default branch of SetupButtons.
        /// </summary>
        private bool _exitApplication;

        private IWin32Window _owner;

        /// <summary>
        /// KeyPreview lets the form see key events before the focused control does, so the copy
        /// shortcut works while a button or text box has focus.
        /// </summary>
        private MessageBoxExForm()
        {
            InitializeComponent();
            this.KeyPreview = true;
            this.KeyUp += MessageBoxEx_KeyUp;
        }

        public MessageBoxExForm(IWin32Window owner, string text, string details, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) : this()
        {
            _messageBoxButtons = buttons;
            _messageBoxIcon = icon;

            _defaultButton = defaultButton;
            this.ShowInTaskbar = false;
            _owner = owner;
            this.Text = caption;
            textBox1.Text = text;
            txtDetails.Text = details;

            // The details toggle panel starts hidden in the designer and is shown only when there
            // is detail text.
            if (details.HasContent())
            {
                panDetailsButton.Visible = true;
                btnShowDetails.Text = GToggleDetailsHide();
            }

            // SetupIcon must run before SetSizes, because removing the icon widens textBox1, and
            // SetSizes takes its margins from textBox1's current width.
            SetupButtons();
            SetupIcon(icon);

            this.Font = MessageBoxEx.Font;
            textBox1.Font = MessageBoxEx.Font;

            SetSizes(text, caption);
            // This repositions the form only when there is no owner; otherwise the designer's
            // CenterParent start position stays.
            SetStartPosition(owner);
        }

        /// <summary>
        /// The Shown handler reads _defaultButton, so calling this before the form is shown lets
        /// the quit layout's Button2 default take effect.
        /// </summary>
        public void ShowExitApplication()
        {
            _exitApplication = true;
            SetupButtons();
        }

        /// <summary>
        /// Returns null instead of an empty array for null or empty text, which tells SetSizes to
        /// skip sizing. Splitting on '\n' leaves any '\r' at the line ends.
        /// </summary>
        private static string[] GetLines(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            return text.Split('\n');
        }

        /// <summary>
        /// Enum values without a case fall back to the enum member's name.
        /// </summary>
        private string GetDefaultText(ButtonKind buttonId)
        {
            switch (buttonId)
            {
                case ButtonKind.Ok:
                    return Strings.OkButtonLabel;
                case ButtonKind.Cancel:
                    return Strings.CancelDialogButtonLabel;
                case ButtonKind.Yes:
                    return Strings.YesButtonLabel;
                case ButtonKind.No:
                    return Strings.NoButtonLabel;
                case ButtonKind.Abort:
                    return Strings.AbortButtonLabel;
                case ButtonKind.Retry:
                    return Strings.RetryButtonLabel;
                case ButtonKind.Ignore:
                    return Strings.IgnoreButtonLabel;
                case ButtonKind.ExitApplication:
                    return Strings.QuitButtonLabel;
                default:
                    return buttonId.ToString();
            }
        }

        /// <summary>
        /// Clamps a screen fraction to the range 0.2 to 1. For example, 0.1 gives 0.2, 1.5 gives 1
        /// and 0.6 stays 0.6.
        /// </summary>
        private static double GetMinMaxedMaxSize(double factor)
        {
            if (factor < 0.2)
            {
                return 0.2;
            }

            if (factor > 1)
            {
                return 1;
            }

            return factor;
        }

        private void SetStartPosition(IWin32Window owner)
        {
            if (owner == null)
            {
                // With no owner, the form is centred on the screen under the cursor. Manual start
                // position keeps Windows from replacing these coordinates. For example, a screen
                // at Left 1920 and Width 1920 with a form Width of 400 gives Left = 1920 + (960 -
                // 200) = 2680.
                var activeScreen = Screen.FromPoint(Cursor.Position);
                StartPosition = FormStartPosition.Manual;
                Left = activeScreen.Bounds.Left + (activeScreen.Bounds.Width / 2 - Width / 2);
                Top = activeScreen.Bounds.Top + (activeScreen.Bounds.Height / 2 - Height / 2);
            }
        }

        private void SetSizes(string text, string caption)
        {
            // MaximumSize is set first so that the Size assigned at the end is capped. For
            // example, a working area 1600 wide with a factor of 0.5 caps the width at 800.
            this.MaximumSize =
                new Size(
                    Convert.ToInt32(SystemInformation.WorkingArea.Width * GetMinMaxedMaxSize(MessageBoxEx.MaxWidthFactor)),
                    Convert.ToInt32(SystemInformation.WorkingArea.Height *
                                    GetMinMaxedMaxSize(MessageBoxEx.MaxHeightFactor)));

            var lines = GetLines(text);

            // With no text, the form keeps its designer size, bounded only by the new MaximumSize.
            if (lines == null) return;

            // Split always returns at least one element, so Max never sees an empty sequence here.
            var longestLength = lines.Max(x => TextRenderer.MeasureText(x, MessageBoxEx.Font).Width);

            var minWidth = TextRenderer.MeasureText(caption, SystemFonts.CaptionFont).Width;

            // Takes the larger of the longest line's measured width plus 15 and the caption's measured
            // width. For example, a longest line measuring 40 and a caption measuring 120 give w =
            // 120. The text is then measured at that width to get the height it wraps to.
            var w = Math.Max(longestLength + 15, minWidth);

            // Passing width w with height 0 lets TextRenderer wrap the text at w and report the
            // wrapped height.
            var h = TextRenderer.MeasureText(text, MessageBoxEx.Font, new Size(w, 0)).Height;

            // The margins are everything outside textBox1 (icon column, padding, bottom bar and
            // borders), measured from the current layout. Adding them to the measured text size
            // gives the whole form size.
            var horizontalMargin = this.Width - this.textBox1.Width;
            var verticalMargin = this.Height - this.textBox1.Height;
            var maxWidth = w + horizontalMargin;

            this.Size = new Size(maxWidth, h + verticalMargin);
        }

        /// <summary>
        /// Without an icon, the picture box is hidden and the text box moves left and widens by the
        /// icon's width, so the text takes over that column.
        /// </summary>
        private void SetupIcon(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.None)
            {
                picIcon.Visible = false;
                textBox1.Left -= picIcon.Width;
                textBox1.Width += picIcon.Width;
            }
            else
            {
                picIcon.Image = SystemImages.GetMessageBoxImage(icon);
            }
        }

        /// <summary>
        /// Each call counts one more button, shows it, and gives it a localized label plus the
        /// DialogResult the form returns when it is clicked.
        /// </summary>
        private void InitButton(Button button, ButtonKind btnId, DialogResult dlgResult)
        {
            _numberOfButtons++;

            button.Visible = true;
            button.Text = GetDefaultText(btnId);
            button.DialogResult = dlgResult;
        }

        /// <summary>
        /// panButtons flows right to left, so btnButton3 sits rightmost and two-button sets use
        /// btnButton2 and btnButton3. Setting CancelButton makes Escape click btnButton3.
        /// AbortRetryIgnore and YesNo instead hide the control box, which removes the title-bar
        /// close button.
        /// </summary>
        private void SetupButtons()
        {
            // The count resets so a second run from ShowExitApplication starts from zero. Buttons
            // made visible by an earlier run are not hidden again.
            _numberOfButtons = 0;
            switch (_messageBoxButtons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    InitButton(btnButton1, ButtonKind.Abort, DialogResult.Abort);
                    InitButton(btnButton2, ButtonKind.Retry, DialogResult.Retry);
                    InitButton(btnButton3, ButtonKind.Ignore, DialogResult.Ignore);
                    ControlBox = false;
                    break;
                case MessageBoxButtons.OKCancel:
                    InitButton(btnButton2, ButtonKind.Ok, DialogResult.OK);
                    InitButton(btnButton3, ButtonKind.Cancel, DialogResult.Cancel);
                    this.CancelButton = btnButton3;
                    break;
                case MessageBoxButtons.RetryCancel:
                    InitButton(btnButton2, ButtonKind.Retry, DialogResult.Retry);
                    InitButton(btnButton3, ButtonKind.Cancel, DialogResult.Cancel);
                    this.CancelButton = btnButton3;
                    break;
                case MessageBoxButtons.YesNo:
                    InitButton(btnButton2, ButtonKind.Yes, DialogResult.Yes);
                    InitButton(btnButton3, ButtonKind.No, DialogResult.No);
                    ControlBox = false;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    InitButton(btnButton1, ButtonKind.Yes, DialogResult.Yes);
                    InitButton(btnButton2, ButtonKind.No, DialogResult.No);
                    InitButton(btnButton3, ButtonKind.Cancel, DialogResult.Cancel);
                    this.CancelButton = btnButton3;
                    break;
                case MessageBoxButtons.OK:
                default:
                    // With the quit option, OK moves to btnButton2 and becomes the focused
                    // default. The quit button takes btnButton3 and returns Abort, so Escape also
                    // triggers it.
                    if (_exitApplication)
                    {
                        InitButton(btnButton2, ButtonKind.Ok, DialogResult.OK);
                        InitButton(btnButton3, ButtonKind.ExitApplication, DialogResult.Abort);
                        _defaultButton = MessageBoxDefaultButton.Button2;
                    }
                    else
                    {
                        InitButton(btnButton3, ButtonKind.Ok, DialogResult.OK);
                    }

                    CancelButton = btnButton3;
                    break;
            }
        }

        private void msgBoxForm_Shown(object sender, EventArgs e)
        {
            Button defaultButton;

            // Set the default button.
            switch (_defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    defaultButton = btnButton1;
                    break;
                case MessageBoxDefaultButton.Button2:
                    defaultButton = btnButton2;
                    break;
                case MessageBoxDefaultButton.Button3:
                    defaultButton = btnButton3;
                    break;
                default:
                    defaultButton = btnButton1;
                    break;
            }

            // Only a visible button is focused. For example, in the OK-only layout the default
            // Button1 is hidden, so no button gets explicit focus.
            if (defaultButton != null && defaultButton.Visible)
            {
                defaultButton?.Focus();
            }
        }

        /// <summary>
        /// Both rich text boxes use this handler. The link text goes to Process.Start under a wait
        /// cursor, and the finally block restores the cursor even if Start throws.
        /// </summary>
        private void textBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Process.Start(e.LinkText);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void MessageBoxEx_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert)
                {
                    CopyErrorMessageToClipboard();
                }
            }
        }

        /// <summary>
        /// Builds the caption, the message, the optional details and the labels of the visible
        /// buttons (one per line, spaces removed), separated by dashed rules.
        /// </summary>
        private void CopyErrorMessageToClipboard()
        {
            var buttonsText = (btnButton1.Visible ? btnButton1.Text + SystemEnvironment.NewLine : string.Empty) +
                              (btnButton2.Visible ? btnButton2.Text + SystemEnvironment.NewLine : string.Empty) +
                              (btnButton3.Visible ? btnButton3.Text + SystemEnvironment.NewLine : string.Empty);
            
            var details = string.Empty;
            if (this.txtDetails.Text.HasContent())
            {
                details = txtDetails.Text + Environment.NewLine + "-------------";
            }

            Clipboard.SetText("-------------" + Text + Environment.NewLine +
                              "-------------" + textBox1.Text + Environment.NewLine +
                              "-------------" + details + buttonsText.Replace(" ", string.Empty) + Environment.NewLine +
                              "-------------");
        }

        /// <summary>
        /// The two toggle labels both join the localized details label to a glyph made from a code
        /// point; they differ only in that code point.
        /// </summary>
        private string GToggleDetailsShow()
        {
            return Strings.Details + ": (" + char.ConvertFromUtf32(9652);
        }

        private string GToggleDetailsHide()
        {
            return Strings.Details + ": (" + char.ConvertFromUtf32(9662);
        }

        /// <summary>
        /// Shows or hides the details panel and the copy panel together and swaps the toggle label.
        /// The form grows or shrinks by the panel's height so the message area keeps its size: with
        /// a 200-high panel, a 300-high form becomes 500 and then returns to 300.
        /// </summary>
        private void btnShowDetails_Click(object sender, EventArgs e)
        {
            panDetails.Visible = !panDetails.Visible;
            panCommand.Visible = panDetails.Visible;
            btnShowDetails.Text = panDetails.Visible ? GToggleDetailsShow() : GToggleDetailsHide();

            this.Height = this.Height + (panDetails.Visible ? panDetails.Height : -panDetails.Height);
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            CopyErrorMessageToClipboard();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the message panel fills the form, with the button bar and the hidden
        /// details panel docked at the bottom. All three action buttons start hidden with
        /// placeholder labels until SetupButtons shows them.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnButton1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.RichTextBox();
            this.panMessage = new System.Windows.Forms.Panel();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.panDetails = new System.Windows.Forms.Panel();
            this.txtDetails = new System.Windows.Forms.RichTextBox();
            this.btnButton2 = new System.Windows.Forms.Button();
            this.btnButton3 = new System.Windows.Forms.Button();
            this.panButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.btnShowDetails = new System.Windows.Forms.Button();
            this.panBottom = new System.Windows.Forms.Panel();
            this.panCommand = new System.Windows.Forms.Panel();
            this.panDetailsButton = new System.Windows.Forms.Panel();
            this.panMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.panDetails.SuspendLayout();
            this.panButtons.SuspendLayout();
            this.panBottom.SuspendLayout();
            this.panCommand.SuspendLayout();
            this.panDetailsButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnButton1
            // 
            this.btnButton1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnButton1.AutoSize = true;
            this.btnButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnButton1.Location = new System.Drawing.Point(198, 6);
            this.btnButton1.MinimumSize = new System.Drawing.Size(0, 24);
            this.btnButton1.Name = "btnButton1";
            this.btnButton1.Size = new System.Drawing.Size(75, 24);
            this.btnButton1.TabIndex = 0;
            this.btnButton1.Text = "[Button1]";
            this.btnButton1.UseVisualStyleBackColor = true;
            this.btnButton1.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(50, 10);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(376, 111);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "[Main Message]";
            this.textBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.textBox1_LinkClicked);
            // 
            // panMessage
            // 
            this.panMessage.BackColor = System.Drawing.Color.White;
            this.panMessage.Controls.Add(this.picIcon);
            this.panMessage.Controls.Add(this.textBox1);
            this.panMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMessage.Location = new System.Drawing.Point(0, 0);
            this.panMessage.Name = "panMessage";
            this.panMessage.Size = new System.Drawing.Size(444, 138);
            this.panMessage.TabIndex = 1;
            // 
            // picIcon
            // 
            this.picIcon.BackColor = System.Drawing.Color.Transparent;
            this.picIcon.Location = new System.Drawing.Point(15, 19);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 8;
            this.picIcon.TabStop = false;
            // 
            // panDetails
            // 
            this.panDetails.Controls.Add(this.txtDetails);
            this.panDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panDetails.Location = new System.Drawing.Point(0, 178);
            this.panDetails.Name = "panDetails";
            this.panDetails.Padding = new System.Windows.Forms.Padding(3);
            this.panDetails.Size = new System.Drawing.Size(444, 200);
            this.panDetails.TabIndex = 3;
            this.panDetails.Visible = false;
            // 
            // txtDetails
            // 
            this.txtDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDetails.Location = new System.Drawing.Point(3, 3);
            this.txtDetails.Margin = new System.Windows.Forms.Padding(6);
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.Size = new System.Drawing.Size(438, 194);
            this.txtDetails.TabIndex = 0;
            this.txtDetails.TabStop = false;
            this.txtDetails.Text = "";
            this.txtDetails.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.textBox1_LinkClicked);
            // 
            // btnButton2
            // 
            this.btnButton2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnButton2.Location = new System.Drawing.Point(279, 6);
            this.btnButton2.MinimumSize = new System.Drawing.Size(0, 24);
            this.btnButton2.Name = "btnButton2";
            this.btnButton2.Size = new System.Drawing.Size(75, 24);
            this.btnButton2.TabIndex = 1;
            this.btnButton2.Text = "[Button1]";
            this.btnButton2.UseVisualStyleBackColor = true;
            this.btnButton2.Visible = false;
            // 
            // btnButton3
            // 
            this.btnButton3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnButton3.AutoSize = true;
            this.btnButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnButton3.Location = new System.Drawing.Point(360, 6);
            this.btnButton3.MinimumSize = new System.Drawing.Size(0, 24);
            this.btnButton3.Name = "btnButton3";
            this.btnButton3.Size = new System.Drawing.Size(75, 24);
            this.btnButton3.TabIndex = 2;
            this.btnButton3.Text = "[Button1]";
            this.btnButton3.UseVisualStyleBackColor = true;
            this.btnButton3.Visible = false;
            // 
            // panButtons
            // 
            this.panButtons.BackColor = System.Drawing.SystemColors.Control;
            this.panButtons.Controls.Add(this.btnButton3);
            this.panButtons.Controls.Add(this.btnButton2);
            this.panButtons.Controls.Add(this.btnButton1);
            this.panButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panButtons.Location = new System.Drawing.Point(0, 0);
            this.panButtons.Margin = new System.Windows.Forms.Padding(0);
            this.panButtons.Name = "panButtons";
            this.panButtons.Padding = new System.Windows.Forms.Padding(3);
            this.panButtons.Size = new System.Drawing.Size(444, 40);
            this.panButtons.TabIndex = 0;
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Location = new System.Drawing.Point(3, 6);
            this.btnCopyToClipboard.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(102, 23);
            this.btnCopyToClipboard.TabIndex = 0;
            this.btnCopyToClipboard.Text = "Copy to Clipboard";
            this.btnCopyToClipboard.UseVisualStyleBackColor = true;
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // btnShowDetails
            // 
            this.btnShowDetails.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShowDetails.Location = new System.Drawing.Point(6, 6);
            this.btnShowDetails.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnShowDetails.Name = "btnShowDetails";
            this.btnShowDetails.Size = new System.Drawing.Size(75, 23);
            this.btnShowDetails.TabIndex = 0;
            this.btnShowDetails.Text = "Details: (";
            this.btnShowDetails.UseVisualStyleBackColor = true;
            this.btnShowDetails.Click += new System.EventHandler(this.btnShowDetails_Click);
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.panCommand);
            this.panBottom.Controls.Add(this.panDetailsButton);
            this.panBottom.Controls.Add(this.panButtons);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 138);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(444, 40);
            this.panBottom.TabIndex = 2;
            // 
            // panCommand
            // 
            this.panCommand.AutoSize = true;
            this.panCommand.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panCommand.BackColor = System.Drawing.SystemColors.Control;
            this.panCommand.Controls.Add(this.btnCopyToClipboard);
            this.panCommand.Dock = System.Windows.Forms.DockStyle.Left;
            this.panCommand.Location = new System.Drawing.Point(84, 0);
            this.panCommand.Margin = new System.Windows.Forms.Padding(0);
            this.panCommand.Name = "panCommand";
            this.panCommand.Padding = new System.Windows.Forms.Padding(3);
            this.panCommand.Size = new System.Drawing.Size(108, 40);
            this.panCommand.TabIndex = 2;
            this.panCommand.Visible = false;
            // 
            // panDetailsButton
            // 
            this.panDetailsButton.AutoSize = true;
            this.panDetailsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panDetailsButton.BackColor = System.Drawing.SystemColors.Control;
            this.panDetailsButton.Controls.Add(this.btnShowDetails);
            this.panDetailsButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.panDetailsButton.Location = new System.Drawing.Point(0, 0);
            this.panDetailsButton.Name = "panDetailsButton";
            this.panDetailsButton.Padding = new System.Windows.Forms.Padding(3);
            this.panDetailsButton.Size = new System.Drawing.Size(84, 40);
            this.panDetailsButton.TabIndex = 1;
            this.panDetailsButton.Visible = false;
            // 
            // MessageBoxExForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 378);
            this.Controls.Add(this.panMessage);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.panDetails);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(276, 140);
            this.Name = "MessageBoxExForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[Title]";
            this.Shown += new System.EventHandler(this.msgBoxForm_Shown);
            this.panMessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.panDetails.ResumeLayout(false);
            this.panButtons.ResumeLayout(false);
            this.panButtons.PerformLayout();
            this.panBottom.ResumeLayout(false);
            this.panBottom.PerformLayout();
            this.panCommand.ResumeLayout(false);
            this.panDetailsButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Button btnButton1;
        private RichTextBox textBox1;
        private Panel panMessage;
        private PictureBox picIcon;
        private Button btnButton2;
        private Button btnButton3;
        private Button btnShowDetails;
        private Button btnCopyToClipboard;
        private RichTextBox txtDetails;
        private FlowLayoutPanel panButtons;
        private Panel panBottom;
        private Panel panDetailsButton;
        private Panel panCommand;
        private Panel panDetails;
    }
}
