using System;
using log4net;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik
{
	/// <summary>
	/// Written from its callers: the members of the main window that its other files and
	/// Program use and that none of its seven files holds.
	/// </summary>
	public partial class WorkspaceWindow
	{
		/// <summary>The context Program runs; it keeps every main window and ends with the last (as the older viewer's window held it).</summary>
		public static BraneRix.Viewer.MultiSdiApplicationContext AppContext = new BraneRix.Viewer.MultiSdiApplicationContext();

		private readonly ILog _logger = LogManager.GetLogger(typeof(WorkspaceWindow));

		/// <summary>Brings the window to the front once the cloud connection has signed in (the event may come from another thread).</summary>
		private void InvokeBringFormToFront(object sender, EventArgs e)
		{
			this.InvokeIfRequired(() =>
			{
				Activate();
				BringToFront();
			});
		}
	}
}
