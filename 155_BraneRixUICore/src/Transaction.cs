/*
 * Groups several history actions into one undoable step named at construction, and undoes and
 * redoes its parts in list order.
 */
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.UI;

namespace BraneRix.UI.Core
{
    public class Transaction : HistoryAction
    {
        public Transaction(string name, string parameter)
        {
            _name = name;
            _parameter = parameter;
        }
        public Transaction(string name)
        {
            _name = name;
        }

        private string _name;
        private string _parameter;
        /// <summary>
        /// Starts empty, so Undo and Redo on a new transaction do nothing.
        /// </summary>
        private List<HistoryAction> _actions = new List<HistoryAction>();
        public override void Undo(IWorkspace workspace)
        {
            // Undo walks the actions front to back, in the same order as Redo.
            for (int i = 0; i <= _actions.Count - 1; i++)
            {
                _actions[i].Undo(workspace);
            }
        }

        public override void Redo(IWorkspace workspace)
        {
            foreach (var action in _actions)
            {
                action.Redo(workspace);
            }
        }

        /// <summary>
        /// With back set, the action goes to the end unless the last action absorbs it through
        /// MergeAction; otherwise it goes to the front unless the first action absorbs it. An
        /// absorbed action is not stored on its own, so Count does not grow.
        /// </summary>
        public void Add(HistoryAction action, bool back)
        {
            if (back)
            {
                if (_actions.Count > 0)
                {
                    if (_actions[_actions.Count-1].MergeAction(action))
                    {
                        return;
                    }
                }
                _actions.Add(action);

            }
            else
            {
                if (_actions.Count > 0)
                {
                    if (_actions[0].MergeAction(action))
                    {
                        return;
                    }
                }
                _actions.Insert(0, action);
            }
        }


        public HistoryAction this[int idx]
        {
            get
            {
                return _actions[idx];
            }
        }

        public int Count
        {
            get { return _actions.Count; }
        }


        public override string Name
        {
            get { return _name; }
        }
    }
}
