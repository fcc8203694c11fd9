using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary;
using BraneRix.TrendViews;
using BraneRix.UI.Forms;

namespace Lorvitor.ChartingLib
{
	public static class SleepStagesBarChart
	{
		/// <summary>
		/// Wraps the workspace reference in a class so one mutable instance can be shared and read
		/// later.
		/// </summary>
		private sealed class WorkspaceHolder
		{
			public IWorkspace Workspace;
		}
	}
}
