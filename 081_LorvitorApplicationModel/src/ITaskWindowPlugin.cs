/*
 * A plugin that creates a control for a workspace and gives its image, position, order, and
 * whether it can float or is a default.
 */
using Lorvitor.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {
	public interface ITaskWindowPlugin : IPlugin {
		Control CreateControl(IWorkspace workspace);

		System.Drawing.Image Image { get; }

		TaskWindowPosition Position { get; }

		int TaskWindowOrder { get; }
		bool AllowFloat { get; }
		bool Default { get; }
	}
}
