using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    /// The composite object is the base class that supports a Visual on a canvas that
    /// has child classes
    /// </summary>
    public abstract class Composite : Visual, IComposite
    {
        public event EventHandler ViewsCollectionChanged;

        readonly ViewList _views;  // Child object or view list
        /// <summary>
        /// In this class, Bounds is recomputed from the children after any child bounds change.
        /// </summary>
        Rectangle _bounds;    // Bounds of the child objects, cached for speed

        protected Composite()
        {
            _views = new ViewList(this);
            // Adding and removing both raise the same ViewsCollectionChanged, with no detail of
            // which view changed.
            _views.ViewAdded += OnViewCollectionChanged;
            _views.ViewRemoved += OnViewCollectionChanged;
        }

        /// <summary>
        /// Dispose of this Composite by disposing of its child views. This method is virtual
        /// and should be overridden by child objects in order to dispose other resources.
        /// </summary>
        public override void Dispose()
        {
            // Only the child list is disposed here, so overrides must call base to keep that.
            _views.Dispose();
        }

        /// <summary>
        /// Gets the the views currently listed for this composite
        /// </summary>
        public ViewList Views
        {
            get 
            {
                return _views;
            }
        }

        #region IComposite Member

        IEnumerable<View> IComposite.Children
        {
            get { return _views; }
        }

        /// <summary>
        /// Returns the visible child view that contains or is hit by the specified location
        /// </summary>
        /// <param name="location">The location to test</param>
        public virtual View FindEnclosingView(Point location)
        {
            // Two passes: a child whose area contains the point beats an earlier child that only
            // passes HitTest. Invisible children are skipped in both passes.
            foreach (View v in _views)
            {
                if (v.Visible && v.ContainsLocation(location))
                {
                    return v;
                }
            }
            foreach (View v in _views)
            {
                if (v.Visible && v.HitTest(location))
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// The draw method tells each child object in succession to draw itself
        /// </summary>
        public override void Draw(DrawEventArgs drawArgs)
        {
            // This composite draws itself first, so its children paint on top.
            base.Draw(drawArgs);
            foreach (View v in _views)
            {
                v.Draw(drawArgs);
            }
        }

        /// <summary>
        /// Called when a child is requesting to be deleted
        /// </summary>
        /// <param name="view">The viw to remove</param>
        void IComposite.RemoveView(View view)
        {
            _views.Remove(view);
        }
        #endregion

        /// <summary>
        /// Gets or sets the bounds of this composite object.
        /// </summary>
        public override Rectangle Bounds
        {
            get 
            {
                if (_bounds.IsEmpty)
                {
                    // Recomputed from the children after a child's bounds change reset it.
                    foreach (View v in _views)
                    {
                        _bounds = _bounds.IsEmpty ? v.Bounds : Rectangle.Union(_bounds, v.Bounds);
                    }
                }
                return _bounds;
            }
            set
            {
                _bounds = value;
            }
        }

        /// <summary>
        /// called when one of the child objects changes the bounds
        /// </summary>
        public virtual void ChildBoundsChanged(View view, Rectangle viewArea, Rectangle eraseBounds)
        {
            _bounds = Rectangle.Empty;  // Reset the cached bounds
            if (Parent != null)
            {
                // Passes the change upward so the top canvas invalidates both areas. A composite
                // without a parent stops here.
                Parent.ChildBoundsChanged(view, viewArea, eraseBounds);
            }
        }

        public override void MouseMove(Point location, MouseButtons whichButton)
        {
            foreach (View v in _views)
            {
                // Every child whose Bounds contain the point gets the move, so overlapping
                // children each receive it.
                if (v.Bounds.Contains(location))
                {
                    v.MouseMove(location, whichButton);
                }
            }
        }

        public override View MouseEnter(Point location)
        {
            foreach (View v in _views)
            {
                // The first child that contains the point takes the enter and may return a deeper
                // view. With no such child, the composite itself is the target.
                if (v.Bounds.Contains(location))
                {
                    return v.MouseEnter(location);
                }
            }
            return this;
        }
        
        private void OnViewCollectionChanged(View view)
        {
            if (ViewsCollectionChanged != null)
            {
                ViewsCollectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
