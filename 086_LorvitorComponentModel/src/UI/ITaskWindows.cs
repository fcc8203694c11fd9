/*
 * Declares task windows tracked by string id, plus a two-value visibility option.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public enum TaskWindowVisibilityOption
    {
        /// <summary>
        /// Starts at 1, so the default value 0 matches neither option.
        /// </summary>
        Show = 1,
        Hide,
    }

    public interface ITaskWindows
    {
        event EventHandler<TaskWindowVisibilityArgs> UpdateVisibility;

        string[] Windows { get; }
        void Add(string id);
        void Show(string id);
        bool Contains(string id);
        bool CanAutoShow { get; set; }
    }
}
