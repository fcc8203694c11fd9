using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// This is the base used to edit a sheet formatting options.
    /// </summary>
    public abstract class BaseSheetFormattingEditor : IFormattingEditor
    {
        private ISheet _sheet;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseSheetFormattingEditor()
        {
        }

        /// <summary>
        /// This is the name used in the formatting selection combobox.
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Returns the ID in the Branerix cnf file where the help page for this formatting editor is to be found.
        /// </summary>
        public abstract int HelpID
        {
            get;
        }

        /// <summary>
        /// Gets the currently selected sheet.
        /// </summary>
        public ISheet Sheet
        {
            get
            {
                return _sheet;
            }
        }

        /// <summary>
        /// Method will apply changes to the Sheet.
        /// </summary>
        public abstract void ApplyChanges();

        /// <summary>
        /// Creates the user interface to be added to the panel for formatting options.
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        public abstract UserControl CreateUI(IWorkspace workspace);

        /// <summary>
        /// Defines if the object is a sheet we can manipulate with this editor.
        /// </summary>
        /// <param name="editObject"></param>
        /// <returns></returns>
        public bool CanEditObject(object editObject)
        {
            // Testing also stores the result, so a failed test clears the current sheet to null.
            _sheet = editObject as ISheet;
            // Sheet holds the object from the last test, so UpdateUI and ApplyChanges act on
            // whatever was tested most recently.
            return _sheet != null;
        }

        /// <summary>
        /// Method is called when the editor is opened, and the object to be edited has been validated
        /// as true in a bool CanEditObject(object) test. This is where you read properties and set
        /// the different controls in the UI Created in CreateUI(IWorkspace).
        /// </summary>
        public virtual void UpdateUI()
        {
        }
    }
}
