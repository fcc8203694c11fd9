using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A parameter that is computed from a workspace, with unit, label and category for display.
    /// </summary>
    public interface IWorkspaceParameter : IParameter
    {
        /// <summary>
        /// Returns if parameter can also be written
        /// </summary>
        bool CanWrite { get; }


        /// <summary>
        /// Physical unit for value of parameter
        /// </summary>
        String Unit { get; }

        /// <summary>
        /// Label of parameter
        /// </summary>
        String Label { get; }

        /// <summary>
        /// Category parameter belongs to
        /// </summary>
        String Category { get; }

        /// <summary>
        /// Get the value given any workspace
        /// </summary>
        /// <param name="workspace">The workspace</param>
        /// <returns>The value</returns>
        object GetValue(IWorkspace workspace);

        /// <summary>
        /// Get the value as string given any workspace
        /// </summary>
        /// <param name="workspace">The workspace</param>
        /// <returns>The value</returns>
        string GetValueAsString(IWorkspace workspace);
    }
}
