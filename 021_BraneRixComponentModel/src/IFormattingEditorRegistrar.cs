/*
 * Accepts formatting editors one at a time through RegisterEditor.
 */
namespace BraneRix.ComponentModel
{
    public interface IFormattingEditorRegistrar
    {
        void RegisterEditor(IFormattingEditor editor);
    }
}
