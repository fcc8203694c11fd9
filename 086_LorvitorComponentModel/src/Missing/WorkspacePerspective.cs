using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// A saved workspace layout: its ID and label, and whether it may be changed. The new API's
	/// form of the old-API class in 021 (which also carries its table columns); here the settings
	/// providers add the stored form (e.g. WorkspacePerspectiveDb in 108). Written for this build
	/// from its callers: only the members they use.
	/// </summary>
	public class WorkspacePerspective
	{
		public WorkspacePerspective()
		{
			ID = Guid.Empty;
		}

		public WorkspacePerspective(Guid id)
		{
			ID = id;
		}

		public WorkspacePerspective(Guid id, string label)
		{
			ID = id;
			Label = label;
		}

		public Guid ID { get; set; }
		public string Label { get; set; }
		public bool IsLocked { get; set; }
	}
}
