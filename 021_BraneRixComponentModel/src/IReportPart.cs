#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{

	/// <summary>
	/// Part of a report
	/// </summary>
	public interface IReportPart
	{
		/// <summary>
		/// Set by the report sheet before the part is drawn.
		/// </summary>
		IReportContext Context { get; set; }
        /// <summary>
        /// When true, the part is kept on the same page as the next part.
        /// </summary>
        bool KeepWithNext { get; }
	}
}
