/*
 * An ordered collection of views owned by one composite parent that keeps each view's parent in
 * step with membership. Adding calls SetParent with the list's parent and raises ViewAdded, but
 * only when the list has a parent. Removing always sets the view's parent to null and raises
 * ViewRemoved. Clear, RemoveRange and MoveToFront go through Remove, so they raise the same
 * events.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BraneRix.SignalSheets.Drawing {
    public class ViewList : IDisposable, IEnumerable<View> {
        private readonly List<View> _items;
        private readonly IComposite _parent;

        public event ViewHandler ViewAdded;
        public event ViewHandler ViewRemoved;

        public ViewList(IComposite parent) {
            _parent = parent;
            _items = new List<View>();
        }

        public ViewList() {
            _parent = null;
            _items = new List<View>();
        }

        public int Count {
            get { return _items.Count; }
        }

        public void Dispose() {
            while(Count != 0)
            {
                // Each view is taken off the list before its Dispose runs.
                View _view = _items[0];
                _items.RemoveAt(0);
                _view.Dispose();
            }
            RaiseListCleared();
        }

        public void Add(View view) {
            // Duplicates are skipped here; AddRange and Insert do no such check.
            if(!Contains(view)) {
                _items.Add(view);
                RaiseViewAdded(view);
            }
        }

        public virtual void AddRange(View[] views) {
            _items.AddRange(views);
            foreach(View view in views) {
                RaiseViewAdded(view);
            }
        }

        public void Insert(int index, View view) {
            _items.Insert(index, view);
            RaiseViewAdded(view);
        }

        public void Remove(View view) {
            _items.Remove(view);
            RaiseViewRemoved(view);
        }

        public void RemoveRange(View[] elements) {
            foreach(View view in elements) {
                Remove(view);
            }
        }

        public void Clear() {
            while(Count > 0) {
                // Removing index 0 until the list is empty raises ViewRemoved once per view.
                Remove(this[0]);
            }
        }

        public object Clone() {
            // A shallow copy: the same view objects and the same parent, but no event subscribers.
            ViewList collection = new ViewList(_parent);
            foreach(View view in this) {
                collection.Add(view);
            }
            return collection;
        }

        public void MoveToFront(View element) {
            // Index 0 is the front; the view is removed and inserted again, so it briefly loses
            // its parent and both events fire.
            Remove(element);
            Insert(0, element);
        }

        public int IndexOf(View view) {
            return _items.IndexOf(view);
        }

        public bool Contains(View view) {
            return view != null && _items.Contains(view);
        }

        public View[] ToArray() {
            return _items.ToArray();
        }

        public View this[int index] { get { return _items[index]; } }
        
        protected void RaiseViewRemoved(View view) {
            view.SetParent(null);
            if(ViewRemoved != null)
                ViewRemoved(view);
        }

        protected void RaiseViewAdded(View view) {
            // A list without a parent stores views without touching their parent or raising
            // ViewAdded.
            if(_parent != null) {
                view.SetParent(_parent);
                if(ViewAdded != null)
                    ViewAdded(view);
            }
        }

        protected void RaiseListCleared() {
            foreach(View view in this) {
                view.SetParent(null);
                if(ViewRemoved != null)
                    ViewRemoved(view);
            }
        }

        public IEnumerator<View> GetEnumerator() {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _items.GetEnumerator();
        }

        public override string ToString() {
            return string.Format("{0} views", Count );
        }
    }
}
