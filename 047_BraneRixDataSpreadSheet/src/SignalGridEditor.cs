/*
 * Base for column formatting editors: CanEditObject records the offered column as the active one
 * and asks the subclass, through IsVisible, whether it applies. Subclasses then build their UI and
 * apply changes against ActiveColumn.
 */
using Lorvitor.ApplicationModel;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Base "column editor", i.e. UIEditor that is handed the columns in the datasheet.
    /// </summary>
    public abstract class SignalGridEditor : IFormattingEditor
    {
        private Column _activeColumn;

        protected abstract bool IsVisible(Column column);
        #region IFormattingEditor Members...
        public abstract string Name { get; }
        public abstract void ApplyChanges();

        #endregion

        public abstract UserControl CreateUI(IWorkspace workspace);

        #region SignalGridEditor implementation...

        /// <summary>
        /// Gets the currently active column.
        /// </summary>
        public Column ActiveColumn { get { return _activeColumn; } }

        public virtual void UpdateUI()
        {

        }
        #endregion

        #region IWorkspacePaneEditorFactory Members...

        /// <summary>
        /// Any Column becomes the active column even when IsVisible rejects it; a non-Column
        /// returns false and keeps the previous one.
        /// </summary>
        public bool CanEditObject(object editObject)
        {
            if (editObject is Column)
            {
                _activeColumn = editObject as Column;
                return IsVisible(_activeColumn);
            }
            return false;
        }

        #endregion
    }
}
