using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {
	/// <summary>
	/// One part of a report; the report context is assigned to it.
	/// </summary>
	public interface IReportPart {
		IReportContext Context { get; set; }

		// Format the report part such that next blob is kept in the same page if possible
		bool KeepWithNext { get; }
	}
}
