using System;
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Describes an object of a given type to be shown in a wizard
    /// </summary>
    public interface ITaskControl
    {
        /// <summary>
        /// Raised after DataSource changes. RaiseDataSourceChangedEvent raises it on request.
        /// </summary>
        event EventHandler DataSourceChanged;

        /// <summary>
        /// Called when editor window is about to close, and submit data shown to the data type.
        /// </summary>
        /// <returns>
        /// Return true, if you allow the window to close with data entered.
        /// Return false, if you want to reject leaving the window.
        /// </returns>
        bool Closing();

        /// <summary>
        /// Writes the edited values back to DataSource.
        /// </summary>
        void Apply();

        /// <summary>
        /// The data to be shown
        /// </summary>
        object DataSource { get; set; }

        IWorkspace Workspace { get; set; }

        void RaiseDataSourceChangedEvent();
    }
}
