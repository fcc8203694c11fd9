/*
 * Keeps a base value fixed at construction beside a current value that can change, and raises
 * ValueChanged whenever the current value is set to something that compares differently.
 * IsModified reports whether the current value and the base differ, checking for null first and
 * using CompareTo otherwise. Equality throughout is decided by IComparable<T>, not by Equals.
 */
namespace BraneRix.ComponentModel
{
    using System;

    public class ValueHolder<T> where T: IComparable<T>
    {
        // Fields
        private readonly T baseValue;
        private T value;
        private EventHandler _ValueChanged;

        // Methods
        public ValueHolder()
        {
            this.baseValue = default(T);
            this.value = default(T);
        }

        /// <summary>
        /// Uses the same value as both base and current, so a new holder reports IsModified as
        /// false.
        /// </summary>
        public ValueHolder(T value) : this(value, value)
        {
        }

        public ValueHolder(T value, T clonedValue)
        {
            this.baseValue = value;
            this.value = clonedValue;
        }

        // Events
        public event EventHandler ValueChanged
        {
            add
            {
                EventHandler previous;
                EventHandler source = this._ValueChanged;
                // Subscribes without a lock: it combines the handler onto a snapshot and swaps the
                // result in only if no other thread replaced the delegate in the meantime;
                // otherwise it retries with the newer list.
                do
                {
                    previous = source;
                    EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
                    source = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._ValueChanged, updated, previous);
                }
                while (source != previous);
            }
            remove
            {
                EventHandler previous;
                EventHandler source = this._ValueChanged;
                // Same retry loop as add, but it removes the handler instead.
                do
                {
                    previous = source;
                    EventHandler updated = (EventHandler)Delegate.Remove(previous, value);
                    source = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._ValueChanged, updated, previous);
                }
                while (source != previous);
            }
        }

        // Properties
        public bool IsModified
        {
            get
            {
                // A null base counts as unmodified only when the current value is also null.
                if (this.baseValue == null)
                {
                    return (this.value != null);
                }
                return (this.baseValue.CompareTo(this.value) != 0);
            }
        }

        public T Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if ((value == null) && (this.value == null))
                {
                    return;
                }

                // When both values are non-null and compare as equal, there is no change and no
                // event. A null/non-null pair always falls through to the assignment and raises
                // ValueChanged.
                if ((value != null) && (this.value != null) && (value.CompareTo(this.value) == 0))
                {
                    return;
                }

                this.value = value;
                this.NotifyPropertyChanged();
            }
        }

        // Methods
        private void NotifyPropertyChanged()
        {
            if (this._ValueChanged != null)
            {
                this._ValueChanged(this, new EventArgs());
            }
        }
    }
}
