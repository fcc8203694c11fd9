using System;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Status;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Undo history for the workspace. Actions added inside a transaction are grouped under the
    /// transaction's name.
    /// </summary>
    public interface IActionManager
    {
        event EventHandler ActionListChanged;

        //	Add/call/remove		
        /// <summary>
        /// Executes an action
        /// </summary>
        void Add(HistoryAction action);

        /// <summary>
        /// Start a transaction
        /// </summary>
        void BeginTransaction(string name, string parameter);

        /// <summary>
        /// Start a transaction
        /// </summary>
        void BeginTransaction(string name);

        /// <summary>
        /// End the current transaction
        /// </summary>
        void EndTransaction();

        /// <summary>
        /// Cancel the current transaction
        /// </summary>
        void CancelTranscation();

        //	Undo/Redo		
        void Undo();
        void Redo();

        //	Clears		
        void Clear();

        //	Recording disable/enable		
        void SuspendRecording();
        /// <summary>
        /// Reverses SuspendRecording. While suspended, IsRecording reports whether actions are
        /// being recorded into the history.
        /// </summary>
        void ResumeRecording();

        bool UndoAvailable { get; }
        bool RedoAvailable { get; }
        string RedoDescription { get; }
        string UndoDescription { get; }
        bool IsRecording { get; }
    }
}
