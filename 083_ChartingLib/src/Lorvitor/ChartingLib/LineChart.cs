using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;

namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Line chart definition.
    /// </summary>
    public class LineChart
    {
        #region Methods

        /// <summary>
        /// Finds the proper signal to plot based on the signal group and the active filter.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="signalGroupName">Name of the signal group.</param>
        private static ISignal FindFilteredSignalInGroup(IWorkspace workspace, string signalGroupName)
        {
            // Without a loaded workspace there is no recording to search, so null is returned
            // before any group lookup.
            if (!workspace.IsLoaded)
            {
                return null;
            }
            // 1) Resolve the active signal group according to user settings.
            ISignalGroup signalGroup = null;
            // An empty or null group name leaves the group null, which in turn gives a null signal
            // list.
            if (!string.IsNullOrEmpty(signalGroupName))
            {
                signalGroup = workspace.Application.SignalTypes.Groups.Find(signalGroupName);
            }

            // 2) Filter the signals according to the Active Filter Settings
            return (signalGroup == null ? null : workspace.Recording.Signals.FindInGroup(signalGroup)).ApplyOptimalSignalFilter();
        }

        #endregion Methods
    }
}
