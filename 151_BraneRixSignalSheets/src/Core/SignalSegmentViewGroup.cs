using System;
using BraneRix.ComponentModel;
using BraneRix.SignalSheets.Controls;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// SignalViewGroup keeps a collection of TimeViews grouped together and will sync time change operations to apply to all OveriewViews in group.
    /// It also draws a black border around all grouped TimeViews, and possibly an overview signal title above the border.
    /// </summary>
    public class SignalSegmentViewGroup : SheetViewGroup
    {
        /// <summary>
        /// Sort the grouped views by their vertical location after view groups are updated (removed or added to group)
        /// </summary>
        public override ISheetView[] GroupedViews
        {
            get
            {
                // Sorting on every read keeps views ordered top to bottom, so the last element is
                // always the lowest view.
                _group.Sort(CompareViewsByLocation);

                return base.GroupedViews;
            }
        }

        /// <summary>
        /// Comparison method to order views by their vertical location
        /// </summary>
        /// <param name="x">The x value to compare.</param>
        /// <param name="y">The y value to compare.</param>
        /// <returns></returns>
        private static int CompareViewsByLocation(ISheetView x, ISheetView y)
        {
            // Orders views by their Y bound only; views at equal Y keep no fixed order.
            return x.Bounds.Y.CompareTo(y.Bounds.Y);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalSegmentViewGroup"/> class.
        /// </summary>
        /// <param name="group">The group.</param>
        public SignalSegmentViewGroup(ISheetView[] group) : base(group)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalSegmentViewGroup"/> class.
        /// </summary>
        public SignalSegmentViewGroup()
        {}
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalSegmentViewGroup"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="group">The group.</param>
        public SignalSegmentViewGroup(Guid id, ISheetView[] group) : base(id, group)
        {}

        /// <summary>
        /// Determines whether the specified view is part of group.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>
        /// 	<c>true</c> if the specified view is part of group; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsPartOfGroup (ISheetView view) {
	        // Every grouped view and the candidate must be TimeViews with the same axis Low and
	        // High. A group with no views accepts any groupable view.
	        if (!view.IsGroupable)
		        return false;

	        // Only put OverviewViews in a group together if they have the same period, this is so zooming time will use same range for grouped views.
	        foreach (ISheetView v in GroupedViews)
	        {
		        TimeView tv = v as TimeView;
		        TimeView thisView = view as TimeView;
		        if (tv == null || thisView == null)
			        return false;

		        if (tv.TimeAxis.Low != thisView.TimeAxis.Low ||
			        tv.TimeAxis.High != thisView.TimeAxis.High)
			        return false;
	        }

	        return true;
        }

        /// <summary>
        /// Gets a value indicating whether [synch axes].
        /// </summary>
        /// <value><c>true</c> if [synch axes]; otherwise, <c>false</c>.</value>
        public override bool SynchAxes
        {
            // Not synchronised: grouped views already share the same time range, so zooming stays
            // in step without it.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether whole group must remain in view at once.
        /// </summary>
        /// <value><c>true</c> if [clip only whole group]; otherwise, <c>false</c>.</value>
        public override bool ClipOnlyWholeGroup
        {
            get { return false; }
        }
    }
}
