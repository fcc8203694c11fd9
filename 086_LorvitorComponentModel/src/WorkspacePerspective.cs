using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// A saved workspace layout: its ID and label, and whether it may be changed; the settings providers add the
	/// stored form. Written from its callers: only the members they use.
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
