/*
 * Holds an image, an action text and a changeable explanation for one task choice, plus a free
 * Tag. Cancel builds one shared button with the common cancel icon and text and an empty
 * explanation on first access, then returns that same object every time, so a change to its Tag or
 * ExplanationText is seen by every caller.
 */
using Lorvitor.SystemUI;
using System.Drawing;

namespace BraneRix.UI.Forms.Controls
{
    public sealed class TaskButton
    {
        private static TaskButton _cancel;
        public static TaskButton Cancel
        {
            get
            {
                if(_cancel == null)
                {
                    _cancel = new TaskButton(Lorvitor.CommonImages.Images.CancelIcon, Lorvitor.CommonStrings.Strings.Cancel, "");
                }

                return _cancel;
            }
        }

        public Image Image { get; private set; }

        public object Tag { get; set; }

        public string ActionText { get; private set; }

        public string ExplanationText { get; set; }

        public TaskButton(Image image, string actionText, string explanationText)
        {
            Image = image;
            ActionText = actionText;
            ExplanationText = explanationText;
        }
    }
}
