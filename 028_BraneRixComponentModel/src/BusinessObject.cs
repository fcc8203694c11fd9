/*
 * Tracks a list of validation errors and a dirty flag, and raises ErrorsChanged or IsDirtyChanged
 * when either changes. AddError, ClearErrors and ClearError edit the shared list and then call
 * OnTriggerErrorsChanged. MarkDirty and ClearDirty set the flag and call OnTriggerIsDirtyChanged.
 * Subscribers live in two delegate fields updated by lock-free compare-and-swap loops, while the
 * list and flag use no synchronization. IsValid depends only on the error list, not on Validate.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// BusinessObject class
    /// </summary>
    public class BusinessObject : IBusinessObject
    {
        // Events
        private EventHandler _error;
        private EventHandler _dirty;

        // Fields
        private List<Error> _errors = new List<Error>();
        private bool _isDirty;

        /// <summary>
        /// Constructor
        /// </summary>
        public BusinessObject()
        {
            this._isDirty = false;
        }

        /// <summary>
        /// Error list has changed
        /// </summary>
        public event EventHandler ErrorsChanged
        {
            add
            {
                EventHandler previous;
                // Lock-free subscribe: combine onto a snapshot and publish with CompareExchange
                // only if the field still holds that snapshot. If another thread changed it,
                // CompareExchange returns the newer value and the loop retries with it, so no
                // concurrent subscription is lost.
                var errors = this._error;
                do
                {
                    previous = errors;
                    EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
                    errors = Interlocked.CompareExchange(ref this._error, updated, previous);
                }
                while (!ReferenceEquals(errors, previous));
            }
            remove
            {
                EventHandler previous;
                // Same retry loop as the add accessor, using Delegate.Remove; removing a handler
                // that was never added leaves the list unchanged.
                var errors = this._error;
                do
                {
                    previous = errors;
                    EventHandler updated = (EventHandler)Delegate.Remove(previous, value);
                    errors = Interlocked.CompareExchange(ref this._error, updated, previous);
                }
                while (!ReferenceEquals(errors, previous));
            }
        }

        /// <summary>
        /// Is dirty event
        /// </summary>
        public event EventHandler IsDirtyChanged
        {
            add
            {
                EventHandler previous;
                // Same compare-and-swap pattern as ErrorsChanged, applied to the dirty-flag
                // handlers.
                var dirty = this._dirty;
                do
                {
                    previous = dirty;
                    EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
                    dirty = Interlocked.CompareExchange(ref this._dirty, updated, previous);
                }
                while (!ReferenceEquals(dirty, previous));
            }
            remove
            {
                EventHandler previous;
                var dirty = this._dirty;
                do
                {
                    previous = dirty;
                    var updated = (EventHandler)Delegate.Remove(previous, value);
                    dirty = Interlocked.CompareExchange(ref this._dirty, updated, previous);
                }
                while (!ReferenceEquals(dirty, previous));
            }
        }

        /// <summary>
        /// Adds an error
        /// </summary>
        /// <param name="error">Error to add</param>
        public void AddError(Error error)
        {
            // Duplicates are kept, and each call raises ErrorsChanged once.
            this._errors.Add(error);
            this.OnTriggerErrorsChanged();
        }

        /// <summary>
        /// Array of errors
        /// </summary>
        public Error[] Errors
        {
            get
            {
                // Returns a new array on each read, so callers can't change the internal list
                // through it.
                return this._errors.ToArray();
            }
        }

        /// <summary>
        /// Clear all errors
        /// </summary>
        public void ClearErrors()
        {
            // Raises no event when the list is already empty.
            if (this._errors.Count > 0)
            {
                this._errors.Clear();
                this.OnTriggerErrorsChanged();
            }
        }

        /// <summary>
        /// Clear the provided property error
        /// </summary>
        /// <param name="property">Name of the property</param>
        public void ClearError(string property)
        {
            var index = 0;
            bool found = false;
            while (index < this._errors.Count)
            {
                Error error = this._errors[index];
                // Case-insensitive match on the property name, so clearing 'Name' also removes an
                // error recorded for 'NAME'.
                if (string.Compare(property, error.PropertyName, true) == 0)
                {
                    this._errors.RemoveAt(index);
                    found = true;
                    // RemoveAt shifts the next entry into this index, so index is not advanced.
                    // For errors [A, A, B], clearing A removes at index 0 twice, then steps past
                    // B.
                    continue;
                }
                index++;
            }
            if (found)
            {
                // One event for the whole call, however many entries were removed.
                this.OnTriggerErrorsChanged();
            }
        }

        /// <summary>
        /// Is the object dirty?
        /// </summary>
        public virtual bool IsDirty
        {
            get
            {
                return this._isDirty;
            }
        }

        /// <summary>
        /// Sets as dirty and triggers the IsDirty event
        /// </summary>
        public void MarkDirty()
        {
            // Raises IsDirtyChanged on every call, even when already dirty, unlike ClearDirty.
            this._isDirty = true;
            this.OnTriggerIsDirtyChanged();
        }

        /// <summary>
        /// Clears the dirty flag and triggers the IsDirty event
        /// </summary>
        public void ClearDirty()
        {
            if (this.IsDirty)
            {
                this._isDirty = false;
                this.OnTriggerIsDirtyChanged();
            }
        }

        /// <summary>
        /// Validates the object
        /// </summary>
        /// <returns>True if valid</returns>
        public virtual bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Is it valid?
        /// </summary>
        public bool IsValid
        {
            get
            {
                // True on zero errors, whatever Validate would return.
                return (this._errors.Count == 0);
            }
        }

        /// <summary>
        /// On triggers the errors changed event
        /// </summary>
        private void OnTriggerErrorsChanged()
        {
            if (this._error != null)
            {
                // Passes this object as sender with empty arguments; nothing is raised when no
                // handler is attached.
                this._error(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// On triggers the IsDirty event
        /// </summary>
        private void OnTriggerIsDirtyChanged()
        {
            if (this._dirty != null)
            {
                this._dirty(this, EventArgs.Empty);
            }
        }
    }
}
