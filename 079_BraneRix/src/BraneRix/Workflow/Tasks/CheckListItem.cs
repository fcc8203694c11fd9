/*
 * Holds one checklist entry's text and checked flag, and raises events when they change. Each of
 * its three events keeps its delegate in a private field that is updated without locks. The
 * Checked setter first runs the ValidateStep handlers, which may veto the change through a shared
 * CheckStateArgs, and only then stores the value and raises CheckStateChanged. SetCheckedSilently
 * bypasses both validation and notification, so an owner can restore state without side effects.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.Workflow.Tasks
{
    public class CheckListItem
    {
        /// <summary>
        /// Backing delegates for the three events; null means no subscribers, and every raising
        /// site checks for that before invoking.
        /// </summary>
        private EventHandler _textChanged;
        private ValidateCheckStepHandler _validateStep;
        private EventHandler _checkStateChanged;
        private bool _checked;
        private string _text;
        private bool _system;

        /// <summary>
        /// Sets the fields directly, so construction raises no event and skips validation whatever
        /// the initial checked value.
        /// </summary>
        public CheckListItem(String text, bool checkValue)
        {
            _text = text;
            _checked = checkValue;
        }

        public event EventHandler TextChanged
        {
            add
            {
                System.EventHandler oldValue;
                System.EventHandler current = _textChanged;
                // Builds a combined delegate and publishes it with CompareExchange; if another
                // thread swapped the field in between, the returned value differs from the one
                // read and the loop retries on the fresh value, so no concurrent subscription is
                // lost.
                do
                {
                    oldValue = current;
                    var newValue = (System.EventHandler)Delegate.Combine(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _textChanged, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
            remove
            {
                System.EventHandler oldValue;
                System.EventHandler current = _textChanged;
                do
                {
                    oldValue = current;
                    // Same retry loop as add; Delegate.Remove returns the original list when the
                    // handler is not in it, so removing an unknown handler leaves the field
                    // unchanged.
                    var newValue = (System.EventHandler)Delegate.Remove(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _textChanged, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
        }

        /// <summary>
        /// Same lock-free add and remove pattern, for the handlers that can veto a change of
        /// Checked.
        /// </summary>
        public event ValidateCheckStepHandler ValidateStep
        {
            add
            {
                ValidateCheckStepHandler oldValue;
                ValidateCheckStepHandler current = _validateStep;
                do
                {
                    oldValue = current;
                    var newValue = (ValidateCheckStepHandler)Delegate.Combine(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _validateStep, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
            remove
            {
                ValidateCheckStepHandler oldValue;
                ValidateCheckStepHandler current = _validateStep;
                do
                {
                    oldValue = current;
                    var newValue = (ValidateCheckStepHandler)Delegate.Remove(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _validateStep, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
        }

        /// <summary>
        /// Same pattern again; this event is raised only after a validated change of Checked.
        /// </summary>
        public event EventHandler CheckStateChanged
        {
            add
            {
                System.EventHandler oldValue;
                System.EventHandler current = _checkStateChanged;
                do
                {
                    oldValue = current;
                    var newValue = (System.EventHandler)Delegate.Combine(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _checkStateChanged, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
            remove
            {
                System.EventHandler oldValue;
                System.EventHandler current = _checkStateChanged;
                do
                {
                    oldValue = current;
                    var newValue = (System.EventHandler)Delegate.Remove(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _checkStateChanged, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
        }

        /// <summary>
        /// Copies text, checked state and system flag into a new item; the copy starts with no
        /// subscribers, so its owner must hook its own handlers.
        /// </summary>
        public CheckListItem Clone()
        {
            CheckListItem clone = new CheckListItem(_text, _checked);
            clone.IsSystem = this.IsSystem;
            return clone;
        }

        public string Text 
        { 
            get { return _text; }
            set
            {
                _text = value;
                // Raised on every assignment, even when the new text equals the old one.
                if (_textChanged != null) _textChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the flag with no validation and no CheckStateChanged, for loading, copying or
        /// resetting state.
        /// </summary>
        public void SetCheckedSilently(bool check)
        {
            _checked = check;
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Assigning the current value does nothing: no handlers run and no event is
                // raised.
                if (_checked != value)
                {
                    if (_validateStep != null)
                    {
                        // All ValidateStep handlers share one args object that starts at Valid =
                        // true; each may read and overwrite Valid, so the value the last handler
                        // leaves decides. For example, if one handler sets false and a later one
                        // sets true, the change goes through.
                        CheckStateArgs args = new CheckStateArgs();
                        _validateStep(this, args);
                        if (!args.Valid) return;
                    }
                    // Stored only after validation passes, so CheckStateChanged handlers already
                    // see the new value.
                    _checked = value;
                    if (_checkStateChanged != null) _checkStateChanged(this, EventArgs.Empty);
                }
            }
        }
        public bool IsSystem 
        { 
            get { return _system; }
            set { _system = value; }
        }
    }
}
