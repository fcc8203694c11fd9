// Written from its caller SelectSignalDialog, which places it and hands it the view model through
// Initialize(SignalSelection)): the list of signal groups to choose one from; the class is in no part.
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Lists the view model's signal groups by label, selects the one its ActiveGroupId names, and writes the
    /// chosen group's name back to ActiveGroupId.
    /// </summary>
    public class SelectSignal : UserControl
    {
        private readonly ListBox _groupsListBox;
        private SignalSelection _vm;

        public SelectSignal()
        {
            _groupsListBox = new ListBox { Name = "_groupsListBox", Dock = DockStyle.Fill, DisplayMember = "Label", IntegralHeight = false };
            Controls.Add(_groupsListBox);
        }

        public void Initialize(SignalSelection vm)
        {
            _groupsListBox.Items.Clear();
            foreach (ISignalGroup group in vm.Groups)
            {
                _groupsListBox.Items.Add(group);
            }
            // The stored choice is restored before the handler is attached, so restoring does not write back.
            if (!string.IsNullOrEmpty(vm.ActiveGroupId))
            {
                _groupsListBox.SelectedItem = _groupsListBox.Items.Cast<ISignalGroup>().FirstOrDefault(g => g.Matches(vm.ActiveGroupId));
            }
            _vm = vm;
            _groupsListBox.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_groupsListBox.SelectedItem is ISignalGroup group)
            {
                _vm.ActiveGroupId = group.Name;
            }
        }
    }
}
