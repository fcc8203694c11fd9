#region Namespaces

using System;
using System.Drawing;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Several views stacked and moved as one unit.
    /// </summary>
    public interface ISheetViewGroup
    {
        event EventHandler GroupChanged;

        /// <summary>
        /// The views in group order; GetGroupIdx returns the position of one view.
        /// </summary>
        ISheetView[] GroupedViews { get; }

        /// <summary>
        /// Returns the position of the view in the group.
        /// </summary>
        int GetGroupIdx(ISheetView view);
        
        /// <summary>
        /// An existing view is added to the group, the order is adopted to be in the correct position in the group
        /// </summary>
        void AddToGroup(ISheetView view);
        
        /// <summary>
        /// The Signal is removed to the main view
        /// </summary>
        void RemoveFromGroup(ISheetView view);
        /// <summary>
        /// Lays out the child bounds again after a change.
        /// </summary>
        void ArrangeGroup();
        void SortGroup();
        /// <summary>
        /// Moves the view one place within the group.
        /// </summary>
        void MoveSignalUp(ISheetView view);
        void MoveSignalDown(ISheetView view);
        bool IsPartOfGroup(ISheetView view);
        /// <summary>
        /// When true, the group is clipped only as a whole, never view by view.
        /// </summary>
        bool ClipOnlyWholeGroup { get; }
        Guid ID { get; }
        Rectangle Bounds { get; }

        /// <summary>
        /// Child views call this when their bounds change, so the group can update its bounds.
        /// </summary>
        void ChildBoundsChanged(ISheetView view);
    }
}
