using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using SECore = BraneRix.UI.Core.Resources.Strings;

namespace BraneRix.UI.Core.Actions {
    public class AddSheetAction : HistoryAction {
        private readonly ISheet _sheet;

        /// <summary>
        /// AddSheetAction.
        /// </summary>
        /// <param name="sheet">The sheet to be added.</param>
        public AddSheetAction(ISheet sheet) {
            _sheet = sheet;
        }

        /// <summary>
        /// Undo the AddSheetAction.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        public override void Undo(IWorkspace workspace) {
            // Undo closes this same sheet instance, so it must be the one that was added to
            // workspace.Sheets.
            workspace.Sheets.Close(_sheet);
        }


        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        public override string Name {
            get {
                return SECore.AddSheet;
            }
        }
    }
}
