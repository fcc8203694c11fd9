/*
 * A start-page list entry bound to one sheet template. Setting Template fills the inherited label
 * and picture and fixes the height, and a click raises AddItem with the template itself, not the
 * control, as sender.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.StartPageSheet
{
    /// <summary>
    /// One sheet template in SheetTemplatePanel: clicking it
    /// raises AddItem with the template as sender.
    /// </summary>
    internal sealed class SheetTemplateListItem : StartPageItemControl
    {
        private ISheetTemplate _template;

        public event EventHandler AddItem;

        public ISheetTemplate Template
        {
            get { return _template; }
            set
            {
                _template = value;
                Label = value == null ? string.Empty : value.Name;
                // A null template clears both the label and the picture.
                Picture = value == null ? null : value.Thumbnail;
                Height = 40;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            AddItem?.Invoke(_template, EventArgs.Empty);
        }
    }
}
