/*
 * Holds formatting editors, registers new ones and finds one by name.
 */
#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
    public interface IFormattingEditors
    {
        IFormattingEditor[] Editors { get; }
        void Register( IFormattingEditor editor );
        IFormattingEditor Find( string name );
    }
}
