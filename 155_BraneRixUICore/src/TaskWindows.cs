/*
 * Keeps a set of task window IDs and asks listeners to show one of them on request, unless
 * automatic showing is turned off.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.UI.Core
{

    public class TaskWindows : ITaskWindows
    {
        private List<string> _ids = new List<string>();

        public event EventHandler<TaskWindowVisibilityArgs> UpdateVisibility;

        public void Add(string id)
        {
            // Each ID is kept once, in the order it was first added.
            if (!_ids.Contains(id))
                _ids.Add(id);
        }

        public string[] Windows
        {
            get
            {
                return _ids.ToArray();
            }
        }

        public void Show(string id)
        {
            // Show does nothing for an unknown ID or when CanAutoShow is false; this class only
            // ever requests Show.
            if (_canAutoShow && _ids.Contains(id))
            {
                if (UpdateVisibility != null)
                {
                    UpdateVisibility(this, new TaskWindowVisibilityArgs(id, TaskWindowVisibilityOption.Show));
                }
            }
        }

        public bool Contains(string id)
        {
            return _ids.Contains(id);
        }

        private bool _canAutoShow = true;
        public bool CanAutoShow
        {
            get
            {
                return _canAutoShow;
            }
            set
            {
                _canAutoShow = value;
            }
        }
    }
}
