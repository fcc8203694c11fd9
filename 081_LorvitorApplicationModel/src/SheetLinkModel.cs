/*
 * Serializable record linking two sheets by their GUIDs, with an integer id and a
 * vertical-orientation flag.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	[Serializable]
	public class SheetLinkModel : ISheetLink
	{
		#region ISheetLink Members

		public int Id
		{
			get;set;			
		}

		public Guid Sheet1Id
		{
			get;set;
		}

		public Guid Sheet2Id
		{
			get;set;
		}

		public bool IsVertical
		{
			get;set;
		}

		#endregion
	}
}
