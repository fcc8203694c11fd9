/*
 * Keeps the undo and redo history for one workspace. Add records a HistoryAction either on the
 * undo list or, while transactions are open, inside the innermost Transaction, which
 * EndTransaction later records as a single entry. Undo and Redo each run an action inside a fresh
 * Transaction, so whatever is recorded while it runs becomes the entry on the opposite stack.
 * While the counter raised by SuspendRecording is above zero, recording, transactions, Clear, Undo
 * and Redo all do nothing. ActionListChanged fires after Clear, Undo, Redo and each Add made
 * outside a transaction.
 */
using Lorvitor.ApplicationModel;
using System;
using System.Collections.Generic;

namespace BraneRix.UI.Core
{
    public class ActionManager : IActionManager
    {
        public event EventHandler ActionListChanged;

        /// <summary>
        /// Newest entry is at the end; a List rather than a Stack lets the oldest entries be
        /// trimmed from the front.
        /// </summary>
        private readonly List<HistoryAction> _undoStack = new List<HistoryAction>();
        private readonly Stack<Lorvitor.ApplicationModel.HistoryAction> _redoStack = new Stack<HistoryAction>();
        private readonly Stack<Transaction> _transactions = new Stack<Transaction>();
        private readonly IWorkspace _workspace;
        /// <summary>
        /// Nesting counter, not a flag: each SuspendRecording needs a matching ResumeRecording
        /// before recording starts again.
        /// </summary>
        private int _isSuspended;

        private ActionManager() { }

        public ActionManager(IWorkspace workspace)
        {
            _workspace = workspace;
        }

        public void Clear()
        {
            // Does nothing while suspended; otherwise open transactions are also discarded, not
            // only the two stacks.
            if (_isSuspended != 0)
                return;

            _undoStack.Clear();
            _redoStack.Clear();
            _transactions.Clear();
            if (ActionListChanged != null)
            {
                ActionListChanged(this, EventArgs.Empty);
            }
        }

        public bool IsRecording
        {
            get
            {
                // False whenever the workspace, its active sheet or that sheet is not loaded, so
                // actions from a half-loaded document are dropped.
                return _workspace.IsLoaded && _isSuspended == 0 && _workspace.ActiveSheet != null && _workspace.ActiveSheet.IsLoaded;
            }
        }
        public void Add(HistoryAction action)
        {
            try
            {
                if (!IsRecording)
                    return;

                if (_transactions.Count == 0)
                {
                    // Any action added outside an open transaction clears the redo history.
                    _redoStack.Clear();

                    // If the newest undo entry absorbs the action through MergeAction, nothing new
                    // is pushed, though the event still fires.
                    if (_undoStack.Count <= 0 || !_undoStack[_undoStack.Count - 1].MergeAction(action))
                    {
                        _undoStack.Add(action);
                    }

                    // Trims from the front, so with 61 entries RemoveRange(0, 1) drops only the
                    // oldest.
                    if (_undoStack.Count > 60)//we limit the history to # items.
                    {
                        _undoStack.RemoveRange(0, _undoStack.Count - 60);
                    }

                    if (ActionListChanged != null)
                        ActionListChanged(this, EventArgs.Empty);
                }
                else
                {
                    // While a transaction is open, actions go into the innermost transaction
                    // rather than onto the undo stack, newest first (also during a redo), as a
                    // transaction undoes its actions front to back.
                    _transactions.Peek().Add(action, false);
                }
            }
            catch
            {
                //guiding line that things should not fail..
            }
        }

        public void BeginTransaction(string name, string parameter)
        {
            if (_isSuspended == 0)
            {
                _transactions.Push(new Transaction(name, parameter));
            }
        }

        public void BeginTransaction(string name)
        {
            if (_isSuspended == 0)
            {
                BeginTransaction(name, string.Empty);
            }
        }

        public void EndTransaction()
        {
            // An inner transaction is passed to Add, which files it into the enclosing transaction
            // if one is still open, else onto the undo list; empty transactions are discarded.
            if (_isSuspended == 0 && _transactions.Count > 0)
            {
                Transaction transaction = _transactions.Pop();

                if (transaction != null && transaction.Count > 0)
                {
                    Add(transaction);
                }
            }
        }

        public void CancelTranscation()
        {
            // Drops every open transaction, not just the innermost, and the actions they held are
            // not undone.
            if (_isSuspended == 0)
            {
                _transactions.Clear();
            }
        }

        public void Undo()
        {
            if (_isSuspended != 0 || !UndoAvailable)
                return;

            // Discards any open transactions so the temporary transaction below is the only one,
            // and actions recorded during the undo land in it.
            _transactions.Clear();

            HistoryAction action = _undoStack[_undoStack.Count - 1];
            _undoStack.RemoveAt(_undoStack.Count - 1);

            Transaction transaction = new Transaction(action.Name);
            _transactions.Push(transaction);
            try
            {
                action.Undo(_workspace);
            }
            catch
            {
                //possible that undo failed
            }
            // The transaction is pushed even when the undo threw, so redo always has an entry for
            // each undo.
            _redoStack.Push(transaction);
            _transactions.Pop();
            if (ActionListChanged != null)
                ActionListChanged(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (_isSuspended != 0)
                return;

            _transactions.Clear();

            // Requires a non-empty redo stack; unlike Undo, there is no availability check here.
            HistoryAction action = _redoStack.Pop();

            Transaction transaction = new Transaction(action.Name);
            _transactions.Push(transaction);

            // An exception here is caught, so the transaction is still popped and recorded.
            try
            {
                action.Redo(_workspace);
            }
            catch
            {
                //possible that redo failed
            }

            // Added straight to the undo list, bypassing MergeAction and the 60-entry trim that
            // Add applies.
            _undoStack.Add(transaction);

            _transactions.Pop();

            if (ActionListChanged != null)
                ActionListChanged(this, EventArgs.Empty);
        }

        public bool UndoAvailable
        {
            get { return _undoStack.Count > 0; }
        }

        public bool RedoAvailable
        {
            get { return _redoStack.Count > 0; }
        }

        public string RedoDescription
        {
            // Requires RedoAvailable; Peek on an empty stack throws.
            get { return _redoStack.Peek().Name; }
        }

        public string UndoDescription
        {
            // Requires UndoAvailable; indexing an empty list throws.
            get { return _undoStack[_undoStack.Count - 1].Name; }
        }

        public IWorkspace Workspace
        {
            get { return _workspace; }
        }

        public void SuspendRecording()
        {
            _isSuspended++;
        }

        public void ResumeRecording()
        {
            _isSuspended--;
            // Extra resumes are clamped, so the counter never goes negative and a later suspend
            // still takes effect.
            if (_isSuspended < 0)
            {
                _isSuspended = 0;
            }
        }
    }
}
