using Lorvitor.ApplicationModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Commands
{

    /// <summary>
    /// Menu command for product and version information; currently performs no action.
    /// </summary>
    /// <remarks>
    /// Create with <see cref="GUICommandDefinition"/> </remarks>
    public class AboutCommand : MenuCommand
	{
		/// <summary>
		///   Default allocating instance.
		/// </summary>
		///
		/// <param name="item">
		///   Menu or submenu item this command is targeted at.
		/// </param>
		public AboutCommand(ToolStripMenuItem item) : base(item){}

		/// <summary>
		///   Executes the command.
		/// </summary>
		///
		/// <param name="workspace">
		///   Handle to the workspace.
		/// </param>
		/// <returns> A completed Task. </returns>
		protected override Task Execute(IWorkspace workspace)
		{
			// Nothing is shown. The task completes at once for any workspace.
			return Task.CompletedTask;
		}
	}
}
