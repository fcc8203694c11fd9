using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ParameterLibrary.Periods;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// A drop-down of the period view model's available periods (their labels); picking one makes it the view
    /// model's ActiveItem, and a change of ActiveItem ("Active") is shown. The view model is SelectPeriod,
    /// the one SelectPeriod there is. Written from its callers, which call Initialize(SelectPeriod) after the designer code.
    /// </summary>
    public class SelectPeriodCombo : ComboBox
    {
        private SelectPeriod _vm;

        public void Initialize(SelectPeriod vm)
        {
            if (_vm != null) _vm.PropertyChanged -= OnPropertyChanged;
            _vm = vm;
            Items.Clear();
            if (_vm == null) return;
            foreach (var template in _vm.AvailablePeriods) Items.Add(new Item(template));
            ShowActive();
            _vm.PropertyChanged += OnPropertyChanged;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_vm != null && SelectedItem is Item item) _vm.ActiveItem = item.Template;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Active") ShowActive();
        }

        private void ShowActive()
        {
            var active = Items.Cast<Item>().FirstOrDefault(i => ReferenceEquals(i.Template, _vm.ActiveItem))
                ?? Items.Cast<Item>().FirstOrDefault(i => _vm.ActiveItem != null && i.Template.CompareTo(_vm.ActiveItem) == 0);
            if (!ReferenceEquals(SelectedItem, active)) SelectedItem = active;
        }

        private class Item
        {
            public Item(NamedPeriodTemplate template) { Template = template; }
            public NamedPeriodTemplate Template { get; }
            public override string ToString() => Template.Label;
        }
    }
}
