/*
 * Serializable snapshot of a workspace sheet, taking its name, plugin id and GUID from a live
 * sheet. CreateSheet later rebuilds a sheet by asking the workspace's sheet plugin with the stored
 * id to create one under the stored name. The stored GUID is applied only when not building from a
 * template, so template-built sheets keep whatever GUID the plugin assigned. Subclasses override
 * CreateSheetInternal, RestoreSheet, MatchesRatio and SetBaseTemplateID, which do little or
 * nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Applies to the basic functionality implemented by all workspace sheets
	/// </summary>
	[Serializable]
	public class SheetModel
	{
		#region Fields
		protected string _name;

		/// <summary>
		/// One of PfeConstants.SheetTypesConstants
		/// </summary>		
		protected string _sheetPluginID;

		private Guid _sheetGuid;

		/// <summary>
		/// Any sheet linked to this one
		/// </summary>
		protected string _linkedSheetId;
		protected bool _islinkedSheetToRight;
		protected float _linkedSheetPercentSize;
		#endregion
		#region Constructors		

		/// <summary>
		/// Only for serialization purposes. This doesn't create valid model
		/// </summary>
		public SheetModel()
		{
		}

		public SheetModel(ISheet sheet)
		{
			//Values retrieved from non-serializable object:
			_name = sheet.Name;
			_sheetPluginID = sheet.Plugin.ID;
			_sheetGuid = sheet.SheetGuid;
		}

		#endregion
		#region Creation

		public ISheet CreateSheet(IWorkspace workspace, bool fromTemplate)
		{
			ISheet sheet = CreateSheetInternal(workspace);
			if (sheet != null && !fromTemplate)
			{
				sheet.SheetGuid = _sheetGuid;
			}

			return sheet;
		}
		
		#endregion

		#region Implementation

		protected virtual ISheet CreateSheetInternal(IWorkspace workspace)
		{
			if (workspace != null && workspace.Application != null)
			{
				ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet(_sheetPluginID);
				if (plugin != null)
				{
					// Uses the Name property rather than the field, so a subclass override of Name
					// decides the new sheet's name.
					return plugin.CreateSheet(workspace, this.Name, null);
				}
			}

			return null;
		}


		#endregion
		#region Properties

		public string PluginID { get { return _sheetPluginID; } }

		public virtual void SetBaseTemplateID(Guid guid)
		{
		}

		/// <summary>
		/// A sheet saved with an empty GUID gets a fresh one here, so later CreateSheet calls
		/// restore a non-empty GUID. A GUID that is already set is kept.
		/// </summary>
		public virtual void RestoreSheet(ISheet sheet, bool fuzzyMatching, bool applyOnlyLayout, bool restoreNames)
		{

			// For backwards compat only
			if (this._sheetGuid == Guid.Empty)
			{
				this._sheetGuid = Guid.NewGuid();
			}
			
		}

		public virtual string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public virtual Guid SheetGuid
		{
			get { return _sheetGuid; }
			set { _sheetGuid = value; }
		}

		public virtual double MatchesRatio(IEnumerable<SignalType> types)
		{
			return 0;
		}

		/// <summary>
		/// Stores the linked sheet and its side, and always resets the split size to 0.5, an even
		/// half.
		/// </summary>
		public void SetSheetLink(string linkedSheetId, bool isLinkedSheetToRight)
		{
			_linkedSheetId = linkedSheetId;
			_linkedSheetPercentSize = .5f;
			_islinkedSheetToRight = isLinkedSheetToRight;			
		}
		#endregion
	}
}
