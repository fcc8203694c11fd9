/*
 * Describes a plugin that creates sheets for a workspace, optionally with a name and content to
 * load. It exposes the plugin's id, texts, images, category, instance count, sheet type and
 * whether closing is allowed.
 */
using System;
using System.Drawing;

namespace Lorvitor.ApplicationModel {
	public interface ISheetPlugin {
		// Data is the sheets content to load
		ISheet CreateSheet(IWorkspace workspace, string name, object data);
		ISheet CreateSheet(IWorkspace workspace);

		string ID { get; }
		string Name { get; }
		string Description { get; }

		System.Drawing.Image TabImage { get; }

		SheetCategory Category { get; }
		InstanceCount InstanceCount { get; }
		Image Thumbnail { get; }

		Type SheetType { get; }

		bool AllowClose { get; }
	}

}
