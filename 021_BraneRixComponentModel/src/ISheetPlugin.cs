/*
 * Describes a kind of sheet and creates instances, either just for a workspace or with a name and
 * an extra data object, and exposes metadata including the sheet's Type and whether it may be
 * closed.
 */
#region Namespaces

using System;
using System.Drawing;
using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
	#region Interfaces



	public interface ISheetPlugin
	{
		ISheet CreateSheet( IWorkspace workspace, string name, object data );
		ISheet CreateSheet( IWorkspace workspace );

		string ID { get; }
		string Name { get; }
		string Description { get; }
		Image TabImage { get; }
		SheetCategory Category { get; }
	    InstanceCount InstanceCount { get; }
		Image Thumbnail { get; }

		Type SheetType { get; }

        bool AllowClose { get; }
	}
	#endregion
}
