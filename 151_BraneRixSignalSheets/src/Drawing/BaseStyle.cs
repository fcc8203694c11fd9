/*
 * Base for styles that can be cloned, reset, merged and disposed, and that report changes to an
 * optional parent. The parent is set through SetParent and cleared by Dispose.
 */
using System;

namespace BraneRix.SignalSheets.Drawing
{
    public abstract class BaseStyle : ICloneable, IDisposable
    {
        private IStyleParent _parent;
        public BaseStyle()
        {
            _parent = null;
        }
        public abstract BaseStyle Clone();
        /// <summary>
        /// Non-generic callers get the same typed copy from the abstract Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        public virtual void Dispose()
        {
            _parent = null;
        }
        public abstract void Reset();
        /// <summary>
        /// A style with no parent drops the notification silently.
        /// </summary>
        public virtual void Changed(StyleChange type)
        {
            if (_parent != null)
            {
                _parent.Changed(this, type);
            }
        }
        public abstract BaseStyle Union(BaseStyle otherStyle);
        internal IStyleParent Parent
        {
            get
            {
                return _parent;
            }
        }
        public void SetParent(IStyleParent parent)
        {
            if(_parent != parent)
            {
                _parent = parent;
            }
        }
        public abstract bool IsDefault { get; }
    }
}
