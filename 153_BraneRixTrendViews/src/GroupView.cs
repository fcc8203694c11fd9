namespace BraneRix.TrendViews
{
	/// <summary>
	/// GroupView is a TrendView without a signal.
	/// </summary>
	public class GroupView : ResultView
	{
		/// <summary>
		/// Creates GroupView from SleepPlotInfo.
		/// </summary>
		/// <param name="info">the visual context containing information required to interpret results correctly</param>
		public GroupView(SleepPlotInfo info) : base(info, 0)
		{
		}

		/// <summary>
		/// for subclass overriding
		/// </summary>
		public override void Clear()
		{
		}

        /// <summary>
        ///   Gets the height of the view (in pixels)
        /// </summary>
        public override int Height
        { 
	        get
	        {
				// This means that the height of a GroupView is equal to the sum of the heights of its children.
		        int height = 0;
		        // Each child's margin counts in, so two children of height 60 with margin 6 give
		        // 132.
		        foreach (var child in Children)
		        {
					height += child.Height;
					height += child.YMargin;
				}

				return height;
	        }
        }
    }
}
