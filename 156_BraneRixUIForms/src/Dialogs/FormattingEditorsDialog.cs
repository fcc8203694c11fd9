// Written from its callers: the properties of a sheet, a signal or 3D trace, or a grid column (Dialogs.Show's
// SheetProperties, SignalSheetPropertiesDialog, SignalProperties, ColumnProperties): a tab per formatting editor that the
// application holds and that can edit the object, holding the editor's control; OK applies each editor, Cancel none.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Forms.Dialogs
{
    public class FormattingEditorsDialog : Form
    {
        private readonly IFormattingEditor[] _editors;

        public FormattingEditorsDialog(IWorkspace workspace, object data)
        {
            Text = Lorvitor.CommonStrings.Strings.Properties;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            _editors = workspace.Application.FormattingEditors.Editors.Where(editor => editor.CanEditObject(data)).ToArray();
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var size = new Size(300, 100);
            foreach (var editor in _editors)
            {
                var control = editor.CreateUI(workspace);
                size = new Size(System.Math.Max(size.Width, control.Width), System.Math.Max(size.Height, control.Height));
                control.Dock = DockStyle.Fill;
                var page = new TabPage(editor.Name);
                page.Controls.Add(control);
                tabs.TabPages.Add(page);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += (s, e) => { foreach (var editor in _editors) editor.ApplyChanges(); };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(tabs);
            Controls.Add(buttons);
            ClientSize = new Size(size.Width + 16, size.Height + 40 + ok.Height + 12);
        }
    }
}
