/*
 * Contract for an undo and redo history of HistoryAction items, with named transactions, a way to
 * suspend and resume recording, and queries for whether Undo or Redo is available and how each is
 * described.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IActionManager
    {
        event EventHandler ActionListChanged;

        void Add(HistoryAction action);
        void BeginTransaction(string name, string parameter);
        void BeginTransaction(string name);
        void EndTransaction();

        void CancelTranscation();

        void Undo();
        void Redo();

        void Clear();

        void SuspendRecording();
        void ResumeRecording();

        bool UndoAvailable { get; }
        bool RedoAvailable { get; }

        string RedoDescription { get; }
        string UndoDescription { get; }
        bool IsRecording { get; }
    }
}
