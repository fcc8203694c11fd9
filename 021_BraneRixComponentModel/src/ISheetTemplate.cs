namespace BraneRix.ComponentModel
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using BraneRix.ComponentModel;

	#endregion

	/// <summary>
	/// A sheet can have one or many templates which can be stored in a database. Self describing XML format.
	/// </summary>
	public interface ISheetTemplate
	{
		/// <summary>
		/// Applies layout and content; ApplyOnlyLayout leaves the signals in place.
		/// </summary>
		void Apply( ISheet sheet );
	    void ApplyOnlyLayout( ISheet sheet );

        Guid ID { get; set; }
        /// <summary>
        /// Checks whether the recording has the signals this template needs.
        /// </summary>
        bool IsSuitable( IRecording recording );
		/// <summary>
		/// System templates are built in.
		/// </summary>
		bool IsSystem { get; set; }
		string Name { get; set; }
        Image Thumbnail { get; set; }
        Image Icon { get; }
        bool IsOverviewSheet { get; set; }
        bool IsGridSheet { get; set; }

        /// <summary>
        /// Returns false when the template cannot be applied.
        /// </summary>
        bool Validate();

	    Keys ShortcutKeys { get; }

	    ISheet CreateSheet( IWorkspace workspace );

        /// <summary>
        /// A share of matched signal types, used to pick the best template; higher means a closer
        /// fit.
        /// </summary>
        double MatchesRatio(IEnumerable<SignalType> types);
	}
}
