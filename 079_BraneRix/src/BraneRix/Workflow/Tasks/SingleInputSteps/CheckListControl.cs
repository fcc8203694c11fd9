using System;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
    /// <summary>
    /// Written from its callers (the manual-score and review pages): the check-list step's items as check
    /// boxes in a group box, each box's Tag its item. Ticking a box asks the item (whose validators may refuse it).
    /// </summary>
    public class CheckListControl : GroupBox
    {
        private CheckListStep _step;

        public CheckListStep Step
        {
            get { return _step; }
            set
            {
                if (_step != null) _step.CheckListChanged -= OnCheckListChanged;
                _step = value;
                if (_step != null) _step.CheckListChanged += OnCheckListChanged;
                OnCheckListChanged(this, EventArgs.Empty);
            }
        }

        private void OnCheckListChanged(object sender, EventArgs e)
        {
            foreach (var old in Controls.OfType<CheckBox>().ToArray()) { Controls.Remove(old); old.Dispose(); }
            if (_step == null) return;
            int top = 20;
            foreach (var item in _step.CheckListItems)
            {
                var box = new CheckBox { Text = item.Text, Checked = item.Checked, Tag = item, AutoSize = true, Left = 10, Top = top };
                box.Click += (s, a) => { item.Checked = box.Checked; box.Checked = item.Checked; };
                item.CheckStateChanged += (s, a) => box.Checked = item.Checked;
                item.TextChanged += (s, a) => box.Text = item.Text;
                Controls.Add(box);
                top += box.Height + 4;
            }
            Height = Math.Max(Height, top + 6);
        }
    }
}
