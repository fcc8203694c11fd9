/*
 * Defines a workspace sheet that hosts a notes panel, plus the plugin that describes and creates
 * it. The parameterless CreateSheet passes an empty name, which the sheet swaps for a localized
 * default title. CreateUI builds the panel, links it to the workspace and its application, and
 * keeps it so Closing can unlink it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;

namespace BraneRix.NotesEditorSheet
{
	public class NotesSheet : AppSheet
	{
		private TechNotePanel _panel;

		/// <summary>
		/// Only string.Empty triggers the default title; a null name is passed through unchanged.
		/// </summary>
		public NotesSheet(IWorkspace workspace, string name) : base(workspace, (name == string.Empty) ? Strings.InterpertationNotes : name)
		{
			SheetTabColor = Color.WhiteSmoke;
		}

		public override Control CreateUI()
		{
			TechNotePanel panel = new TechNotePanel(false , true);
			panel.SetWorkspace(base.Workspace);
			panel.SetApplication(base.Workspace.Application);
			_panel = panel;
			return panel;
		}

		/// <summary>
		/// Exceptions thrown while unlinking the panel are swallowed, and nothing is unlinked if
		/// CreateUI never ran.
		/// </summary>
		public override void Closing()
		{
			base.Closing();
			try
			{
				if (_panel != null)
				{
					_panel.SetWorkspace(null);
				}
			}
			catch
			{
			}
		}

		public override ISheetPlugin Plugin
		{
			get
			{
				// Each read returns a new plugin instance.
				return new NotesSheetPlugin();
			}
		}

		public override int HelpID
		{
			get
			{
				return 0x40c;
			}
		}

		public override bool IsLoaded
		{
			get
			{
				return true;
			}
		}

		public override int GroupCategory
		{
			get
			{
				return 100;
			}
		}
	}

	public sealed class NotesSheetPlugin : SheetsPlugin
	{
		public override string ID
		{
			get
			{
				return "BraneRix.NotesSheet";
			}
		}

		public override string Name
		{
			get
			{
				return Strings.NotesSheet;
			}
		}

		public override Version Version
		{
			get
			{
				return new Version(2, 0, 0);
			}
		}

		#region CreateSheet

		public override ISheet CreateSheet(IWorkspace workspace)
		{
			return new NotesSheet(workspace, string.Empty);
		}


		public override ISheet CreateSheet(IWorkspace workspace, string name)
		{
			return new NotesSheet(workspace, name);
		}

		#endregion

		public override Type SheetType
		{
			get
			{
				return typeof(NotesSheet);
			}
		}

		public override InstanceCount InstanceCount
		{
			get
			{
				// Several notes sheets may be open at once.
				return InstanceCount.AllowMany;
			}
		}

		public override SheetCategory Category
		{
			get
			{
				return SheetCategory.Validation;
			}
		}

		public override Image Thumbnail
		{
			get
			{
				return null;
			}
		}
	}
}
