namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A sheet that supports undo and redo. Check UndoAvailable or RedoAvailable before calling the
    /// matching action.
    /// </summary>
    public interface IUndoRedoSheet
    {
        /// <summary>
        /// Retrieve whether an undo operation is available or not.
        /// </summary>
        bool UndoAvailable { get; }

        /// <summary>
        /// Retrieve whether a redo operation is available or not.
        /// </summary>
        bool RedoAvailable { get; }

        /// <summary>
        /// Perform an undo operation.
        /// </summary>
        void UndoAction();

        /// <summary>
        /// Perform a redo operation.
        /// </summary>
        void RedoAction();
    }
}
