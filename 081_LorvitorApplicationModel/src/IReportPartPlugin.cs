/*
 * A plugin that creates report parts for a workspace and an editor control, and gives a category,
 * a thumbnail and a flag for comparison parts.
 */
using Lorvitor.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {
	public interface IReportPartPlugin : IPlugin {
		bool ComparisonPart { get; }

		string Category { get; }

		Image Thumbnail { get; }

		IReportPart CreateReportPart(IWorkspace workspace);
		Control CreateEditor();
	}
}
