// Written from its caller (the Analysis menu's manage entry, AnalysisProtocolSheetPlugin): the
// application's saved protocols listed by name, each removable or renamable through the protocol store
// (IAnalysisProtocols.Remove/Rename).
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.AnalysisProtocolSheet
{
    /// <summary>
    /// Lists the store's protocols by name and acts on the selected one; after a rename or removal
    /// the list is rebuilt from the store, but only when the store reports success.
    /// </summary>
    public class ManageAnalysisDialog : Form
    {
        private readonly IAnalysisProtocols _protocols;
        /// <summary>
        /// DisplayMember makes each entry show its protocol's Name.
        /// </summary>
        private readonly ListBox _list = new ListBox { Left = 12, Top = 12, Width = 260, Height = 200, DisplayMember = "Name" };

        public ManageAnalysisDialog(IWorkspace workspace)
        {
            _protocols = workspace.Application.AnalysisProtocolManager.Protocols;
            Text = nameof(ManageAnalysisDialog);
            ClientSize = new System.Drawing.Size(370, 224);
            var rename = new Button { Text = "Rename", Left = 282, Top = 12 };
            var remove = new Button { Text = "Remove", Left = 282, Top = 42 };
            // Close returns OK and, being also the CancelButton, is the button Escape presses.
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Left = 282, Top = 189 };
            Controls.AddRange(new Control[] { _list, rename, remove, close });
            CancelButton = close;
            rename.Click += (s, e) => Rename();
            remove.Click += (s, e) => Remove();
            Fill();
        }

        /// <summary>
        /// Null when nothing is selected, which both actions check first.
        /// </summary>
        private IAnalysisProtocol Selected => _list.SelectedItem as IAnalysisProtocol;

        private void Fill()
        {
            _list.Items.Clear();
            // Clearing first makes each refill show the store's current list, sorted by name; it
            // also drops the selection.
            _list.Items.AddRange(_protocols.List().OrderBy(p => p.Name).Cast<object>().ToArray());
        }

        private void Remove()
        {
            if (Selected != null && _protocols.Remove(Selected))
                Fill();
        }

        private void Rename()
        {
            if (Selected == null)
                return;
            using (var dialog = new NameProtocolDialog { Name = Selected.Name })
            {
                // The dialog's Name is trimmed, so a name retyped only with spaces, say " Sleep "
                // for "Sleep", equals the old one and Rename is never called; a false from Rename
                // leaves the list as it was.
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Name != Selected.Name && _protocols.Rename(Selected, dialog.Name))
                    Fill();
            }
        }
    }
}
