#region Namespaces

using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    // Summary: Interface for signal formatting.
    //			Do not remove any methods, only add new ones
    public interface IFormattingEditor
    {
        /// <summary>
        /// Only add new members to this interface; removing one breaks existing editors.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Called before CreateUI to decide whether this editor applies to the selected object.
        /// </summary>
        bool CanEditObject(object editObject);
        void ApplyChanges();
        void UpdateUI();
        UserControl CreateUI( IWorkspace workspace );
        int HelpID { get; }
    }
}
