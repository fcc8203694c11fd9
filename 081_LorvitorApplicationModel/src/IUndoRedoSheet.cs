/*
 * Sheet that reports whether undo and redo are available and performs them.
 */
namespace Lorvitor.ApplicationModel
{
    public interface IUndoRedoSheet
    {
        bool UndoAvailable { get; }
        bool RedoAvailable { get; }
        void UndoAction();
        void RedoAction();
    }
}
