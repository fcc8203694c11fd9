// SignalSheetPropertiesCommand of the newer commands (Lorvitor.Dalbevik.Commands), written from the older viewer's
// (BraneRix/Viewer/MenuCommand.cs): a menu command whose UI is brought up to date whenever the active signal sheet's status changes;
// the status subscription moves from the old sheet to the new one, so only the active sheet is watched.
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    public abstract class SignalSheetPropertiesCommand : MenuCommand
    {
        protected SignalSheetPropertiesCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            if (oldDocument is ISignalSheet oldSheet)
                oldSheet.StatusChanged -= OnSheetStatusChanged;
            if (newDocument is ISignalSheet newSheet)
                newSheet.StatusChanged += OnSheetStatusChanged;
            UpdateUI();
        }

        private void OnSheetStatusChanged(object sender, SignalSheetArgs args)
        {
            UpdateUI();
        }
    }
}
