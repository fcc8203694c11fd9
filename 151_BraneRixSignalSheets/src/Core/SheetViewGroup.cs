/*
 * Keeps an ordered list of sheet views that are stacked vertically as one group. The list is
 * sorted by each view's vertical center. The first view anchors the stack, and every later view is
 * laid out directly below the one before it. Adding a view can copy the first member's height,
 * axis range and filters onto it. Every change to membership or child bounds raises GroupChanged.
 * Callers that move views, such as the resize task, call SortGroup and then ArrangeGroup to
 * restore the stack.
 */
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core.Actions;
using Lorvitor.CommonStrings;
using System;
using System.Collections.Generic;
using System.Drawing;


namespace BraneRix.SignalSheets.Core
{
    public class SheetViewGroup : ISheetViewGroup
    {
        public event EventHandler GroupChanged;

        public SheetViewGroup(ISheetView[] group)
        {
            // Null entries are skipped here, and the views are sorted because the order they are
            // passed in is not used.
            _group = new List<ISheetView>();
            foreach (ISheetView view in group)
            {
                if (view != null)
                {
                    _group.Add(view);
                }
            }

            _id = Guid.NewGuid();

            _group.Sort(CompareViewsByLocation);
        }

        public SheetViewGroup()
        {
            _id = Guid.NewGuid();
            _group = new List<ISheetView>();
        }

        /// <summary>
        /// Keeps the given id instead of generating a new one, and copies the array as given before
        /// sorting it.
        /// </summary>
        public SheetViewGroup(Guid id, ISheetView[] group)
        {
            _id = id;
            _group = new List<ISheetView>();
            _group.AddRange(group);
            _group.Sort(CompareViewsByLocation);
        }

        public int GetGroupIdx(ISheetView view)
        {
            // Returns -1 when the view is not a member.
            return _group.IndexOf(view);
        }
        
        public Guid ID
        {
            get { return _id; }
        }

        public virtual ISheetView[] GroupedViews
        {
            // Returns a copy, so changing the returned array does not change the group.
            get { return _group.ToArray(); }
        }

        public virtual bool SynchAxes
        {
            // AddToGroup reads this to decide whether a joining view takes on the first view's
            // axis range and filters. Subclasses can override it.
            get { return true; }
        }

        public virtual bool ClipOnlyWholeGroup
        {
            get { return true; }
        }

        public void MoveSignalUp(ISheetView view)
        {
            int index = _group.IndexOf(view);
            // ArrangeGroup never moves the first view, so a view moving into slot 0 must first
            // take the first view's bounds. Example: for [A,B,C], moving B up gives B the bounds
            // of A, the order becomes [B,A,C], and A is then stacked below B.
            if (index > 0)
            {
                if (index == 1)
                {
                    ((TimeView)view).Bounds = _group[0].Bounds;
                }
                _group.Remove(view);
                _group.Insert(index - 1, view);
                ArrangeGroup();
            }
        }

        public void MoveSignalDown(ISheetView view)
        {
            int index = _group.IndexOf(view);
            if (index < _group.Count - 1)
            {
                // This mirrors MoveSignalUp: when the first view moves down, the second view takes
                // its bounds and becomes the new anchor.
                if (index == 0)
                {
                    ((TimeView)_group[1]).Bounds = view.Bounds;
                }
                _group.Remove(view);
                _group.Insert(index + 1, view);
                ArrangeGroup();
            }
        }

        public virtual void GroupSignalsOfSameType(ISheetView view)
        {
            // The snapshot is added before recording is suspended, so the whole grouping is undone
            // as one step and the changes made below are not recorded one by one.
            view.SignalSheet.Workspace.ActionManager.Add(new SheetSnapshotAction(Strings.GroupSignals, view.SignalSheet));
            view.SignalSheet.Workspace.ActionManager.SuspendRecording();
            view.PrepareToBeGrouped();
            // The clicked view joins first, so IsPartOfGroup has a member to compare types
            // against. AddToGroup skips views that are already members, so meeting this view again
            // in the loop does nothing.
            AddToGroup(view);
            foreach (var signal in view.SignalSheet.Signals)
            {
                var v = view.SignalSheet.SignalCanvas.GetView(signal);
                if (IsPartOfGroup(v))
                {
                    v.PrepareToBeGrouped();//remove references to overview or previous canvas
                    AddToGroup(v);
                }
            }

            if (view.SignalSheet.AutoArrangeSignals || view.SignalSheet.IsBordered)
            {
                ArrangeGroup();
                view.SignalSheet.SignalCanvas.ArrangeSignals();
            }
            else
            {
                SignalCanvas canvas = (SignalCanvas)view.SignalSheet.SignalCanvas;
                bool first = true;
                foreach (TimeView v in _group)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        // Only the first view keeps its place in the canvas layout. The others are
                        // positioned by ArrangeGroup under it.
                        canvas.RemoveViewFromLayout(v);
                    }
                }

                //center axis of signal views
                foreach (TimeView timeView in _group)
                {
                    if (timeView is ISignalView)
                    {
                        ((ISignalView)timeView).AutoCenterValueAxis();
                    }
                }

                ArrangeGroup();

                //Move down view that might collide
                Rectangle grossNode = Bounds;
                List<TimeView> toMove = new List<TimeView>();
                int addtionalY = 0;
                // Any view outside the group whose top lies below the group's top is pushed down
                // by the largest overlap plus 10. Example: the group spans Y 100 to 300 and a view
                // sits at Y 250 with height 100, so the overlap is 50 and it moves to Y 310. Views
                // below the group that do not overlap are shifted too, but only when some overlap
                // is not zero.
                foreach (TimeView v in canvas.SignalLayer.Views)
                {
                    if (!_group.Contains(v))
                    {
                        if (v.Bounds.Y > grossNode.Y)
                        {
                            addtionalY = Math.Max(addtionalY, Rectangle.Intersect(grossNode, v.Bounds).Height);
                            toMove.Add(v);
                        }
                    }
                }

                if (addtionalY != 0)
                {
                    foreach (TimeView v in toMove)
                    {
                        v.Location = new Point(v.Location.X, v.Location.Y + addtionalY + 10);
                    }
                }
            }

            RaiseGroupChanged();
            view.SignalSheet.Workspace.ActionManager.ResumeRecording();
        }

        public virtual void AddToGroup(ISheetView view)
        {
            if (!_group.Contains(view))
            {
                // After adding, _group[0] is still the topmost member from the last sort, and
                // _group[Count-2] is the member added before this one.
                _group.Add(view);
                view.SignalGroup = this;
                if (_group.Count > 1)
                {
                    ISheetView firstInGroup = _group[0];
                    float height = firstInGroup.Height;
                    float y = view.YPosition;
                    // A view with no position yet is placed at the bottom of the member added
                    // before it. Its height is copied from the first member and truncated to int.
                    if (y == 0)
                        y = _group[_group.Count - 2].Bounds.Bottom;
                    view.SetPositionHeight((int)y, (int)height);//Keeps height the same

                    if (view is ISignalView && firstInGroup is ISignalView && SynchAxes)
                    {
                        ISignalView signalView = view as ISignalView;
                        ISignalView previous = firstInGroup as ISignalView;
                        double low = previous.ValueAxis.Low;
                        double high = previous.ValueAxis.High;
                        signalView.ValueAxis.SetLowHigh(low, high);
                        signalView.HFF = previous.HFF;
                        signalView.LFF = previous.LFF;
                        signalView.PowerlineFilter = previous.PowerlineFilter;
                        // The filter is rebuilt because HFF, LFF and PowerlineFilter have just
                        // been copied from the first member.
                        signalView.CreateFilter();
                    }
                }
                else if (view is ISignalView)
                {
                    ((ISignalView)view).AutoCenterValueAxis();
                }

                _group.Sort(CompareViewsByLocation);
                RaiseGroupChanged();
            }
        }

        private static int CompareViewsByLocation(ISheetView x, ISheetView y)
        {
            // Sorting uses each view's vertical center, not its top. Example: a view at Y 100 with
            // height 50 (center 125) sorts before a view at Y 90 with height 100 (center 140).
            return (x.YPosition + x.Height / 2).CompareTo(y.YPosition + y.Height / 2);
        }

        public void RemoveFromGroup(ISheetView view)
        {
            if (_group.Contains(view))
            {
                _group.Remove(view);
                RaiseGroupChanged();
            }
        }

        public virtual bool IsPartOfGroup(ISheetView view)
        {
            // An empty group accepts nothing. Otherwise a view joins only if it is groupable and
            // its signal's main type matches the first member's.
            if (view.IsGroupable && _group.Count > 0 && view.Signal.Info.Type.MainType == _group[0].Signal.Info.Type.MainType)
            {
                return true; //Only same type
            }

            return false;
        }

        public Rectangle Bounds
        {
            get
            {
                // Returns Rectangle.Empty for an empty group. Otherwise it is the union of all
                // member bounds.
                Rectangle rect = Rectangle.Empty;
                foreach (TimeView view in _group)
                {
                    if (view != null)
                    {
                        if (rect == Rectangle.Empty)
                        {
                            rect = view.Bounds;
                        }
                        else
                        {
                            rect = Rectangle.Union(rect, view.Bounds);
                        }
                    }
                }

                return rect;
            }
        }

        void ISheetViewGroup.ArrangeGroup()
        {
            // Works the same way as the public ArrangeGroup, but places views through
            // SetPositionHeight instead of assigning Bounds. Example: if the first view's bottom
            // is 200 and the next heights are 50 and 80, those views get Y 200 and 250.
            int bottom = -1;
            foreach (TimeView view in _group)
            {
                Rectangle rect = Rectangle.Truncate(view.Bounds);
                if (bottom == -1)
                {
                    bottom = rect.Bottom; //Skip first one
                }
                else
                {
                    rect.Y = bottom;
                    ((ISheetView)view).SetPositionHeight(rect.Y, rect.Height);
                    bottom += rect.Height;
                }
            }
        }

        public void SortGroup()
        {
            _group.Sort(CompareViewsByLocation);
        }

        public void ArrangeGroup()
        {
            // The first view keeps its bounds. Each later view keeps its height, has its Y set to
            // the running bottom, and moves that bottom down by its own height, so gaps and
            // overlaps are removed.
            int bottom = -1;
            foreach (TimeView view in _group)
            {
                Rectangle rect = Rectangle.Truncate(view.Bounds);
                if (bottom == -1)
                {
                    bottom = rect.Bottom; //Skip first one
                }
                else
                {
                    rect.Y = bottom;
                    view.Bounds = rect;
                    bottom += rect.Height;
                }
            }
        }

        public void ChildBoundsChanged(ISheetView view)
        {
            RaiseGroupChanged();
        }

        private void RaiseGroupChanged()
        {
            if (GroupChanged != null)
            {
                GroupChanged(this, EventArgs.Empty);
            }
        }

        private Guid _id;
        protected List<ISheetView> _group;
    }

}
