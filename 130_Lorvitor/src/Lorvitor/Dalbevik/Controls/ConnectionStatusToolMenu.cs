/*
 * Shows the cloud save connection status in a right-aligned toolbar button, either as measured
 * text or as an icon, a mode fixed at construction. Update maps each ConnectionStatus to a text
 * and width or to an image, and bumps a version counter each time. After Saved in text mode,
 * ClearTextAfterDelay waits three seconds and blanks the text only if no later Update changed that
 * counter.
 */
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.CommonImages;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace Lorvitor.Dalbevik.Controls
{
    public sealed class ConnectionStatusToolMenu : ToolStripButton
    {
        /// <summary>
        /// Text widths are measured once in the constructor with the button's current Font, so
        /// Update can set Width without measuring again; in icon mode they stay null and zero.
        /// </summary>
        private readonly string _savingText;
        private readonly int _savingTextLength;

        private readonly string _savedText;
        private readonly int _savedTextLength;

        private readonly string _retryingText;
        private readonly int _retryTextLength;
        private readonly bool _showText;
        /// <summary>
        /// Compared against a snapshot taken by ClearTextAfterDelay to tell whether a newer status
        /// arrived during its delay. For example, Saved raises it to 5 and Saving within three
        /// seconds raises it to 6, so the pending clear sees 5 against 6 and does nothing.
        /// </summary>
        private int _statusVersion;
        private const int ImageWidth = 24;

        public ConnectionStatusToolMenu(bool showText)
        {
            // AutoSize is off so the Width values set here and in Update stay as given instead of
            // being recomputed from the content.
            AutoSize = false;
            Alignment = ToolStripItemAlignment.Right;

            // _showText is assigned only in this branch, so in icon mode it keeps its default of
            // false and Update takes the image branches.
            if (showText)
            {
                _savingText = Strings.SavingWithDots;
                _savingTextLength = TextRenderer.MeasureText(_savingText, Font).Width;

                _savedText = Strings.SavedExclamation;
                _savedTextLength = TextRenderer.MeasureText(_savedText, Font).Width;

                _retryingText = Strings.RetryingWithDots;
                _retryTextLength = TextRenderer.MeasureText(_retryingText, Font).Width;

                _showText = showText;
            }
            else
            {
                Image = Images.CloudCheckMark;
                Width = ImageWidth;
            }

            TextImageRelation = TextImageRelation.TextBeforeImage;
            Enabled = false;
            Visible = false;
        }

        public void Update(ConnectionStatus status)
        {
            // Bumped before the switch on every call, whatever the status, so any later Update
            // stops a pending clear.
            _statusVersion++;
            switch (status)
            {
                case ConnectionStatus.Saving:
                    if (_showText)
                    {
                        Text = _savingText;
                        Width = _savingTextLength;
                    }
                    else
                    {
                        Image = Images.CloudSaving;
                    }

                    break;
                case ConnectionStatus.Retrying:
                    if (_showText)
                    {
                        Text = _retryingText;
                        Width = _retryTextLength;
                    }
                    else
                    {
                        Image = Images.CloudRetrying;
                    }

                    break;
                case ConnectionStatus.Saved:
                    if (_showText)
                    {
                        Text = _savedText;
                        Width = _savedTextLength;

                        // Fire-and-forget: a later status arriving within three seconds is kept
                        // when this delay ends.
                        _ = ClearTextAfterDelay();
                    }
                    else
                    {
                        Image = Images.CloudCheckMark;
                    }

                    break;
                case ConnectionStatus.RetryingFailed:
                case ConnectionStatus.UserError:
                    if (_showText)
                    {
                        Text = string.Empty;
                        Width = ImageWidth;
                    }
                    else
                    {
                        Image = Images.CloudRetrying;
                    }

                    break;
                case ConnectionStatus.None:
                case ConnectionStatus.Success:
                // Enum values not listed above fall through to this same blank or check-mark
                // state.
                default:
                    if (_showText)
                    {
                        Text = string.Empty;
                        Width = ImageWidth;
                    }
                    else
                    {
                        Image = Images.CloudCheckMark;
                    }

                    break;
            }
        }

        private async Task ClearTextAfterDelay()
        {
            int version = _statusVersion;
            await Task.Delay(TimeSpan.FromSeconds(3));
            // The check against _statusVersion runs inside the delegate when marshalling is
            // needed, so it reads the counter as it stands when the clear actually runs.
            if (Parent.InvokeRequired)
            {
                Parent.BeginInvoke((Action)(() => { if (version == _statusVersion) ClearText(); }));
            }
            else if (version == _statusVersion)
            {
                ClearText();
            }
        }

        private void ClearText()
        {
            Text = string.Empty;
            // Width 1 shrinks the button almost to nothing, unlike the other blank states in
            // Update, which keep ImageWidth.
            Width = 1;
        }
    }
}
