/*
 * Base for workflow steps that show a checklist the user ticks off. It keeps user items plus two
 * built-in system items, one tied to the workspace being scrolled to the end and one marking the
 * step complete. It hooks validation handlers so that items can change only while the task is
 * Waiting. Checking the completion item first validates the whole list and then completes the
 * task, while unchecking it runs the task again. Save and Load persist only the user items and the
 * scroll item's state, and Validate turns each unchecked item into an error under
 * CheckListErrorKey.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks
{
    [Serializable]
    public abstract class CheckListStep : BraneRix.ComponentModel.WorkflowTask
    {
        /// <summary>
        /// Key under which Validate files one error per unchecked item; ClearError removes them all
        /// by this key before they are rebuilt.
        /// </summary>
        public static string CheckListErrorKey = "Check.StepErrorKey";
        /// <summary>
        /// Holds user and system items in display order; a system item sits here only while its
        /// feature is switched on.
        /// </summary>
        private List<CheckListItem> _checkListItems = new List<CheckListItem>();

        private EventHandler _checkListChanged;
        /// <summary>
        /// Created once by CreateNativeCheckList and kept even while absent from the list, so their
        /// handlers and state survive being toggled off and on.
        /// </summary>
        private CheckListItem _ensureScrollToEndItem;
        private CheckListItem _completeStepItem;
        private string _userInstructions;

        /// <summary>
        /// Creates the system items but adds neither to the list, so a new step starts with an
        /// empty checklist.
        /// </summary>
        public CheckListStep()
        {
            CreateNativeCheckList();
        }

        public CheckListStep(CheckListStep other)
            : base(other)
        {
            // Skips the source's system items because this instance builds its own, whose handlers
            // are bound to this step rather than to the source.
            foreach (var item in other.CheckListItems) if (!item.IsSystem) this.AddCheckListStep(item.Clone());
            // Called explicitly because this constructor chains to the base copy constructor, not
            // to the parameterless one; it must run before the next line touches
            // _completeStepItem.
            CreateNativeCheckList();
            // Copied silently so that duplicating a step neither completes nor restarts the copy.
            _SetCompleteStepSilently(other._completeStepItem.Checked);
            // Adds or removes this step's own scroll item to match the source; the next line then
            // copies its checked state silently.
            this.EnsureScrolledToEnd = other.EnsureScrolledToEnd;
            _ensureScrollToEndItem.SetCheckedSilently(other._ensureScrollToEndItem.Checked);
        }
        /// <summary>
        /// Same lock-free compare-exchange add and remove as the item events; raised when items are
        /// added, removed or cleared.
        /// </summary>
        public event EventHandler CheckListChanged
        {
            add
            {
                EventHandler oldValue;
                EventHandler current = _checkListChanged;
                do
                {
                    oldValue = current;
                    var newValue = (EventHandler)Delegate.Combine(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _checkListChanged, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
            remove
            {
                EventHandler oldValue;
                EventHandler current = _checkListChanged;
                do
                {
                    oldValue = current;
                    var newValue = (EventHandler)Delegate.Remove(oldValue, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _checkListChanged, newValue, oldValue);
                }
                while ((object)current != (object)oldValue);
            }
        }
        public void AddCheckListStep(CheckListItem item)
        {
            // Ignores an item that is already present; List.Contains compares by reference here
            // because CheckListItem does not override Equals.
            if (!_checkListItems.Contains(item))
            {
                _checkListItems.Add(item);
                // User items get the status check, while system items keep the handlers wired in
                // CreateNativeCheckList.
                if (!item.IsSystem) item.ValidateStep +=  (user_ValidateStep);
                this.MarkDirty();
                if (_checkListChanged != null) _checkListChanged(this, EventArgs.Empty);
            }
        }

        public bool IsCompleteStepItem(CheckListItem item)
        {
            return item == this._completeStepItem;
        }

        /// <summary>
        /// Keeps an earlier veto, and for every item except the completion item allows a change
        /// only while the task is Waiting; the completion item is left to sys_ValidateCheckbox.
        /// </summary>
        private void user_ValidateStep(object sender, CheckStateArgs e)
        {
            if (e.Valid && sender != this._completeStepItem) e.Valid = (Status == BraneRix.ComponentModel.TaskState.Waiting);
        }
        public bool ContainsCheckListItem(CheckListItem item)
        {
            return _checkListItems.Contains(item);
        }
        /// <summary>
        /// Unhooks the status check, removes the item, marks the step dirty and raises
        /// CheckListChanged; removing an item that is not in the list still marks dirty and raises
        /// the event.
        /// </summary>
        public void RemoveCheckListStep(CheckListItem item)
        {
            item.ValidateStep -= user_ValidateStep;
            _checkListItems.Remove(item);
            if (!item.IsSystem) item.ValidateStep -= user_ValidateStep;
            this.MarkDirty();
            if (_checkListChanged != null) _checkListChanged(this, EventArgs.Empty);
        }
        public void ClearCheckListItems()
        {
            // Detaches the status check from every item, including system items that never had it,
            // which changes nothing for them.
            foreach (var item in _checkListItems) item.ValidateStep -= user_ValidateStep;
            _checkListItems.Clear();
            if (_checkListChanged != null) _checkListChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Returns a snapshot array, so changing the array does not change the checklist.
        /// </summary>
        public CheckListItem[] CheckListItems { get { return _checkListItems.ToArray(); } }
        public string UserInstructions
        {
            get { return _userInstructions; }
            set
            {
                // Marks the step dirty only on a real change of the text.
                if (_userInstructions != value)
                {
                    _userInstructions = value;
                    this.MarkDirty();
                }
            }
        }
        /// <summary>
        /// True when every listed item, system items included, is checked; an empty list counts as
        /// finished.
        /// </summary>
        public bool AreStepsFinished
        {
            get
            {
                foreach (CheckListItem item in _checkListItems)
                {
                    if (!item.Checked) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The flag is simply whether the scroll item is in the list; setting it adds or removes
        /// that one item, which marks the step dirty and raises CheckListChanged.
        /// </summary>
        public bool EnsureScrolledToEnd
        {
            get { return _checkListItems.Contains(this._ensureScrollToEndItem); }
            set
            {
                bool contains = _checkListItems.Contains(this._ensureScrollToEndItem);
                if (value)
                {
                    if (!contains) AddCheckListStep(_ensureScrollToEndItem);
                }
                else
                {
                    if (contains) RemoveCheckListStep(_ensureScrollToEndItem);
                }
            }
        }
        /// <summary>
        /// Same presence-based toggle, for the completion item.
        /// </summary>
        public bool IncludeCompleteStep
        {
            get { return _checkListItems.Contains(_completeStepItem); }
            set
            {
                bool contains = _checkListItems.Contains(_completeStepItem);
                if (value)
                {
                    if (!contains) AddCheckListStep(_completeStepItem);
                }
                else
                {
                    if (contains) RemoveCheckListStep(this._completeStepItem);
                }
            }
        }

        /// <summary>
        /// The null check makes repeated calls harmless, so constructors and subclasses may call it
        /// more than once without duplicating items or handlers.
        /// </summary>
        protected virtual void CreateNativeCheckList()
        {
            if (_ensureScrollToEndItem == null)
            {
                _ensureScrollToEndItem = new CheckListItem("I have reviewed all traces", false);
                _ensureScrollToEndItem.IsSystem = true;
                _ensureScrollToEndItem.ValidateStep +=  (sys_ValidateStep);
                _completeStepItem = new CheckListItem("Step Completed", false);
                _completeStepItem.IsSystem = true;
                // The completion item is validated by sys_ValidateCheckbox and reacts through
                // sys_CheckStateChanged; the scroll item has only a validator.
                _completeStepItem.ValidateStep +=  (sys_ValidateCheckbox);
                _completeStepItem.CheckStateChanged +=  (sys_CheckStateChanged);
            }
        }
        private void sys_ValidateStep(object sender, CheckStateArgs e)
        {
            // Overwrites any earlier verdict: the scroll item may change only while Waiting and
            // only after the workspace reports it was scrolled to the end.
            e.Valid = (Status == BraneRix.ComponentModel.TaskState.Waiting && Instance.Workspace.CoveredIntervals.HasScrolledToEnd); 
        }
        private void sys_CheckStateChanged(object sender, EventArgs e)
        {
            // Runs only after a validated change, so ticking completes the task and unticking runs
            // it again with the same instance.
            if (_completeStepItem.Checked) Completed(); else Run(Instance);
        }

        private void sys_ValidateCheckbox(object sender, CheckStateArgs e)
        {
            // Reads the state before the change: ticking requires Validate to pass, while
            // unticking is always allowed.
            if (!_completeStepItem.Checked) e.Valid = Validate();
            else e.Valid = true;
        }
        public override void Save(System.Xml.XmlWriter writer)
        {
            base.Save(writer);
            // Convert.ToString writes True or False, the forms that Convert.ToBoolean reads back
            // in Load.
            writer.WriteElementString("CheckList_EnsureScrolledToEnd", Convert.ToString(this.EnsureScrolledToEnd));
            writer.WriteElementString("CheckList_EnsureScrolledToEnd_Checked", Convert.ToString(this._ensureScrollToEndItem.Checked));
            writer.WriteStartElement("CheckList_Items");
            // System items are skipped because they are rebuilt in code; only the scroll item's
            // state is stored, in the elements above.
            foreach (var item in _checkListItems)
            {
                if (!item.IsSystem)
                {
                    writer.WriteStartElement("CheckList_Item");
                    writer.WriteElementString("CheckList_ItemText", item.Text);
                    writer.WriteElementString("CheckList_IsChecked", Convert.ToString(item.Checked));
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            // After writing, the completion item is synced to the task status silently, so saving
            // neither completes nor restarts the task.
            _SetCompleteStepSilently(base.Status == BraneRix.ComponentModel.TaskState.Done);
        }
        public override void Load(XmlNode node)
        {
            base.Load(node);
            // Only the user items are cleared: the completion item stays as the step included it, and
            // EnsureScrolledToEnd adds or removes its item when the element is present.
            this._checkListItems.RemoveAll(item => !item.IsSystem);
            if (node["CheckList_EnsureScrolledToEnd"] != null)
            {
                this.EnsureScrolledToEnd = Convert.ToBoolean(node["CheckList_EnsureScrolledToEnd"].InnerText);
                // Expects the _Checked element whenever the flag element is present, as Save
                // always writes both; if it is missing, reading InnerText throws.
                _ensureScrollToEndItem.SetCheckedSilently(Convert.ToBoolean(node["CheckList_EnsureScrolledToEnd_Checked"].InnerText));
            }
            XmlNodeList nodeList = node.SelectNodes("CheckList_Items/CheckList_Item");
            foreach (XmlNode itemNode in nodeList)
            {
                // Convert.ToBoolean accepts True or False in any letter case and throws
                // FormatException on other text. Items go straight into the list, so loading
                // raises no CheckListChanged and does not mark the step dirty.
                CheckListItem item = new CheckListItem(itemNode["CheckList_ItemText"].InnerText, Convert.ToBoolean(itemNode["CheckList_IsChecked"].InnerText));
                _checkListItems.Add(item);
            }
            // Sets the completion item only when the task is Done; in other states it keeps
            // whatever check it had before loading.
            if (Status == TaskState.Done) _SetCompleteStepSilently(true);
        }
        /// <summary>
        /// Unchecks every listed item silently, system items included, so resetting neither
        /// validates nor completes or restarts the task.
        /// </summary>
        protected override void OnReset()
        {
            foreach(var checkListItem in _checkListItems)
                checkListItem.SetCheckedSilently(false); 
        }
        protected CheckListItem CompleteStepItem { get { return _completeStepItem; } }

        /// <summary>
        /// Removes the previous checklist errors, then adds one for each unchecked item other than
        /// the completion item; for example, three unchecked user items and a checked scroll item
        /// give three errors.
        /// </summary>
        private void _ClearErrors()
        {
            this.ClearError(CheckListErrorKey);
            foreach (CheckListItem item in _checkListItems)
            {
                if (item != _completeStepItem && !item.Checked) base.AddError(new Error(CheckListErrorKey, AssetResources.aqs(), item));
            }
        }
        /// <summary>
        /// Clears all errors, rebuilds the checklist ones and returns the base IsValid;
        /// sys_ValidateCheckbox calls this before the completion item may be ticked.
        /// </summary>
        public override bool Validate()
        {
            this.ClearErrors();
            this._ClearErrors();
            return this.IsValid;
        }

        private void _SetCompleteStepSilently(bool check)
        {
            _completeStepItem.SetCheckedSilently(check);
        }
    }
}
