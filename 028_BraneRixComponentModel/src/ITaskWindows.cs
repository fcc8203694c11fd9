using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A registry of task window ids. Show only raises UpdateVisibility; listeners then do the
    /// actual showing.
    /// </summary>
    public interface ITaskWindows
    {
        /// <summary>
        /// Triggered when someone calls the ITaskWindows.Show(id) function.
        /// </summary>
        event EventHandler<TaskWindowVisibilityArgs> UpdateVisibility;

        /// <summary>
        /// Gets the names of all defined windows.
        /// </summary>
        string[] Windows { get; }

        /// <summary>
        /// Add a task window under a customized name.
        /// </summary>
        /// <param name="id"> The new id of the window.</param>
        void Add(string id);

        /// <summary>
        /// Triggers the UpdateVisibility event.
        /// </summary>
        /// <param name="id"> The id of the window.</param>
        void Show(string id);

        /// <summary>
        /// Check if a task window is defined or not.
        /// </summary>
        /// <param name="id"> The name of the window.</param>
        /// <returns>Boolean true if the task window is defined and false if it is not.</returns>
        bool Contains(string id);

        /// <summary>
        /// The visibilty of the task windows.
        /// </summary>
        bool CanAutoShow { get; set; }
    }
}
