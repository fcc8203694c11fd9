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
		/// The spectrogram of the signal in the settings' group (else the recording's first bipolar EEG) over the
		/// active period, drawn by the report spectrogram control ReportLavaViewControl.
		/// </summary>
		public static void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
		{
			var cfg = SettingsDeserializer.Deserialize<SignalBinding>(definition) ?? new SignalBinding();
			using (var control = new ReportLavaViewControl { Size = size })
			{
				control.Initialize(FindInputSignal(workspace, cfg), workspace.Periods.Active, workspace);
				control.RenderTo(canvas);
			}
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
