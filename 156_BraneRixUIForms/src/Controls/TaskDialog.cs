/*
 * Builds a new modal form on each call: a top-down flow panel holds the optional icon, a label for
 * each non-empty caption, heading and text line, and then one flat button per task button. Each
 * button's click handler stores its task button in a local that the method shares with it, then
 * sets the form's DialogResult to OK, which closes it. After the form is disposed, the method
 * returns that local. The default and cancel buttons are matched to entries with == and become the
 * form's accept and cancel buttons.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Asks the user to pick one of several <see cref="TaskButton"/>s (image, action text, explanation), one command
    /// button each under the caption, the optional heading and the text. Written from its callers
    ///: Show returns the button pressed, or null when the dialog was closed without one; Escape
    /// presses the cancel button, Enter the default button.
    /// </summary>
    public static class TaskDialog
    {
        public static TaskButton Show(IWin32Window owner, Icon icon, string caption, string heading, string text,
            TaskButton[] buttons, TaskButton defaultButton, TaskButton cancelButton)
        {
            // Stays null unless a button's click handler runs, so closing the window any other way
            // returns null.
            TaskButton pressed = null;
            using (var form = new Form
            {
                Text = caption ?? string.Empty,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                BackColor = Color.White,
            })
            {
                var panel = new FlowLayoutPanel
                {
                    FlowDirection = FlowDirection.TopDown,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    Padding = new Padding(12),
                    WrapContents = false,
                };
                if (icon != null)
                    panel.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                // The caption appears both as the window title and as the first label; null or
                // empty lines get no label.
                foreach (var line in new[] { caption, heading, text })
                {
                    if (!string.IsNullOrEmpty(line))
                        panel.Controls.Add(new Label { Text = line, AutoSize = true, MaximumSize = new Size(420, 0) });
                }

                // A null array is treated as empty, which gives a dialog with no buttons.
                foreach (var taskButton in buttons ?? new TaskButton[0])
                {
                    // Action text alone when there is no explanation, otherwise the action and the
                    // explanation on two lines.
                    var button = new Button
                    {
                        Text = string.IsNullOrEmpty(taskButton.ExplanationText) ? taskButton.ActionText : taskButton.ActionText + "\n" + taskButton.ExplanationText,
                        Image = taskButton.Image,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        TextAlign = ContentAlignment.MiddleLeft,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        FlatStyle = FlatStyle.Flat,
                        AutoSize = true,
                        MinimumSize = new Size(420, 0),
                    };
                    // The handler captures this task button, so each button reports its own entry.
                    var current = taskButton;
                    button.Click += (s, e) =>
                    {
                        pressed = current;
                        form.DialogResult = DialogResult.OK;
                    };
                    panel.Controls.Add(button);
                    // If defaultButton or cancelButton matches no entry, the form keeps no accept
                    // or cancel button.
                    if (taskButton == defaultButton)
                        form.AcceptButton = button;
                    if (taskButton == cancelButton)
                        form.CancelButton = button;
                }

                form.Controls.Add(panel);
                if (owner == null)
                    form.ShowDialog();
                else
                    form.ShowDialog(owner);
            }

            return pressed;
        }
    }
}
