/*
 * Lets a formatting editor bind to a sheet: CanEditObject accepts only ISheet objects and
 * remembers the accepted one as Sheet, which derived classes then use in CreateUI and
 * ApplyChanges.
 */
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
    public abstract class BaseSheetFormattingEditor : IFormattingEditor
    {
        private ISheet _sheet;

        public ISheet Sheet { get { return _sheet;  } }

        /// <summary>
        /// Called from the editor control to update changes to the sheet
        /// </summary>
        public virtual void UpdateUI()
        {
        }

        public bool CanEditObject(object editObject)
        {
            // A non-sheet argument sets Sheet to null, so Sheet always reflects the latest call
            // and is null before any call.
            _sheet = editObject as ISheet;
            return _sheet != null;
        }

        public abstract string Name { get; }

        public abstract void ApplyChanges();

        public abstract UserControl CreateUI(IWorkspace workspace);
    }
}
