using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.TrendViews;
using BraneRix.UI.Forms;

namespace Lorvitor.ChartingLib
{
	public static class SpectogramChart
	{
        /// <summary>
        /// The entry 154's charts call (in no part, written): the chart's drawing is in no part, so it draws nothing and
        /// the chart's frame stays blank.
        /// </summary>
        public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
        {
        }

		private static ISignal FindInputSignal(IWorkspace workspace, SignalBinding cfg)
		{
			// Nothing can be looked up before a recording is loaded, so callers get null rather
			// than an exception.
			if (!workspace.IsLoaded)
			{
				return null;
			}
			ISignalGroup signalGroup = null;
			// An empty or missing group name skips the lookup and leads to a null result.
			if (!string.IsNullOrEmpty(cfg.InputSignalGroup))
			{
				signalGroup = workspace.Application.SignalTypes.Groups.Find(cfg.InputSignalGroup);
			}
			if ((object)signalGroup != null)
			{
				return workspace.Recording.Signals.FindInGroup(signalGroup);
			}
			return null;
		}
	}
}
