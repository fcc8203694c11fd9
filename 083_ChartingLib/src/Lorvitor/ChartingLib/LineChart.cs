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
        /// The entry the line chart calls (written from its callers): the signal of the settings' group (its optimal
        /// filter applied) over the active (or the selected named) period, drawn by SignalViewControl.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, IWorkspace workspace)
        {
            var data = SettingsDeserializer.Deserialize<Settings.LineChartData>(definition) ?? new Settings.LineChartData();
            Period period = workspace.Periods.Active;
            if (!string.IsNullOrEmpty(data.SelectedPeriod))
                period = workspace.Statistics.Active.InAnalysis[period][Lorvitor.ParameterLibrary.Periods.NamedPeriods.FromContent(data.SelectedPeriod)].Periods.Content.Enclosing;
            var signal = FindFilteredSignalInGroup(workspace, data.InputSignalGroup);
            var control = new BraneRix.UI.Forms.Controls.SignalViewControl
            {
                Size = size, Padding = 0, ShowTimeAxisGrid = data.ShowTimeGrid, ShowValueAxisGrid = data.ShowValueGrid,
                ShowXAxis = data.ShowXAxis && !period.IsEmpty, ShowYAxis = data.ShowYAxis, ShowYLabel = data.ShowYLabel, DrawBorder = data.DrawBorder
            };
            if (!string.IsNullOrEmpty(data.SignalColor))
                control.SignalColor = System.Drawing.ColorTranslator.FromHtml(data.SignalColor);
            control.Initialize(signal, period);
            double low = data.AxisLow, high = data.AxisHigh;
            if (data.AutoScale && signal != null)
                signal.GetSampledMinMax(period.From, period.To, out low, out high);
            control.YAxis.SetLowHigh(low, high);
            control.RenderTo(canvas);
            control.Dispose();
        }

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
