/*
 * Unit tests for the period-template groups, the marker and signal selection view models,
 * tri-state checking in the type tree, the custom parameter view model's guards and wear-time
 * periods built from device events. Each test builds its own objects and then asserts on returned
 * values, command states or raised events. Marker selection is checked in two ways: through its
 * filter definitions, which must match its initial filters again once a change is undone, and
 * through search, which should fall back to literal text when a term is not a valid pattern.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using Xunit;

namespace Tests
{
    // The application-model chain: the NamedPeriodTemplateGroup (which the PeriodsManager and
    // DynamicPeriods match period markers with) and the application model's classes built on it.
    public class ApplicationModelTests
    {
        [Fact]
        public void NamedPeriodTemplateGroup_tells_start_and_stop_markers_apart_and_templates_number_days()
        {
            var nap = NamedPeriodTemplateGroups.Nap;
            Assert.Equal(NamedPeriodTemplateGroup.MatchResult.From, nap.CheckMatch(FullTypes.Period.NapStart));
            Assert.Equal(NamedPeriodTemplateGroup.MatchResult.To, nap.CheckMatch(FullTypes.Period.NapStop));
            // A marker from another group must give None, not From or To.
            Assert.Equal(NamedPeriodTemplateGroup.MatchResult.None, nap.CheckMatch(FullTypes.Period.AnalysisStart));
            // The count pins the Nap group's template list, so adding or removing a nap template
            // changes this number.
            Assert.Equal(5, nap.Templates.Length);

            // A template depends on its group's start/stop markers; day 2 of the analysis period is "Analysis:2".
            Assert.True(NamedPeriodTemplates.Nap3.HasMarkerTypeReferences(FullTypes.Period.NapStop));
            // Sleep is expected to hold no reference to the nap stop marker.
            Assert.False(NamedPeriodTemplates.Sleep.HasMarkerTypeReferences(FullTypes.Period.NapStop));
            Assert.Equal("Analysis:2", NamedPeriodTemplates.Analysis.GetDefinition(2));
            // With no day argument the definition is the bare name with no ':' suffix.
            Assert.Equal("Analysis", NamedPeriodTemplates.Analysis.GetDefinition());
        }

        [Fact]
        public void Marker_selection_is_modified_only_when_the_checked_types_differ_from_its_filters()
        {
            // The content starts from one obstructive-apnea filter. With nothing checked yet, the
            // selection equals its filters.
            var content = new Lorvitor.ApplicationModel.ViewModels.MarkerSelectionContent(null, new[] { "MarkerType:apnea-obstructive" });
            Assert.False(content.IsModified());

            // The assertion below expects apnea's child central to become the filter
            // 'MarkerType:apnea-central', with the parent and child ids joined by a hyphen.
            var apnea = new BraneRix.ParameterLibrary.Models.TypeItem("apnea", "Apnea");
            var central = apnea.AddChild("central", "Central");
            central.IsChecked = true;
            // UpdateSelection reads the checked state of the item passed in, so checking central
            // adds its filter next to the existing one.
            content.UpdateSelection(central);
            Assert.True(content.IsModified());
            // Sorting makes the comparison independent of the order AsFilterDefs returns.
            Assert.Equal(new[] { "MarkerType:apnea-central", "MarkerType:apnea-obstructive" }, System.Linq.Enumerable.OrderBy(content.AsFilterDefs(), d => d));

            central.IsChecked = false;
            // Unchecking central and updating again removes the added filter. The selection then
            // equals its initial filters and counts as unmodified, so modification is a comparison
            // of contents rather than a count of changes.
            content.UpdateSelection(central);
            Assert.False(content.IsModified());
        }

        [Fact]
        public void Marker_selection_searches_a_term_that_is_no_valid_pattern_as_text()
        {
            // ExeHandlersTests.InstalledEvents supplies the marker types that are searched.
            var selection = new Lorvitor.ApplicationModel.ViewModels.MarkerSelection(ExeHandlersTests.InstalledEvents(), null);
            Assert.NotEmpty(selection.Search("sleep"));
            // A lone '(' is not a valid regular expression, so it must be searched as text and
            // give the same types as the escaped pattern. The ToString forms are compared so the
            // check does not rely on item equality.
            Assert.Equal(System.Linq.Enumerable.Select(selection.Search(@"\("), t => t.ToString()), System.Linq.Enumerable.Select(selection.Search("("), t => t.ToString()));
        }

        [Fact]
        public void Checking_one_type_makes_its_unchecked_group_indeterminate_and_says_so()
        {
            var apnea = new BraneRix.ParameterLibrary.Models.TypeItem("apnea", "Apnea");
            var central = apnea.AddChild("central", "Central");
            apnea.AddChild("obstructive", "Obstructive");
            var changed = new System.Collections.Generic.List<object>();
            // Every sender is recorded so the test can check that the parent itself raised
            // PropertyChanged when only a child changed.
            apnea.PropertyChanged += (sender, e) => changed.Add(sender);

            central.IsChecked = true;
            // With one of two children checked, the parent is null (indeterminate).
            Assert.Null(apnea.IsChecked);
            Assert.Contains(apnea, changed);

            central.IsChecked = false;
            // With no child checked, the parent is false, not null.
            Assert.False(apnea.IsChecked);
        }

        [Fact]
        public void A_custom_parameter_without_a_method_cannot_be_saved_nor_given_conditions()
        {
            var vm = new Lorvitor.ApplicationModel.ViewModels.CustomParameterVm();
            vm.Name = "Index";
            vm.Category = "Mine";
            // A name and a category are not enough: with no method chosen, both saving and adding
            // marker conditions must be refused.
            Assert.False(vm.CanSave());
            Assert.False(vm.AddMarkerConditions.CanExecute(null));
        }

        [Fact]
        public void Wear_time_keeps_its_periods_when_a_device_off_comes_twice()
        {
            var t = new DateTime(2020, 1, 1);
            var periods = Lorvitor.ApplicationModel.SignalUtility.GetDeviceEventsPeriods(new[]
            {
                new DeviceEvent(t, DeviceEventType.RecordingStarted), new DeviceEvent(t.AddHours(1), DeviceEventType.RecordingStopped),
                new DeviceEvent(t.AddHours(2), DeviceEventType.RecordingStopped),
                new DeviceEvent(t.AddHours(3), DeviceEventType.RecordingStarted), new DeviceEvent(t.AddHours(4), DeviceEventType.RecordingStopped),
            });
            // The second stop at two hours must not close a period twice or drop one, so the
            // result is exactly the pairs 0–1 h and 3–4 h.
            Assert.Equal(new[] { (t, t.AddHours(1)), (t.AddHours(3), t.AddHours(4)) }, System.Linq.Enumerable.Select(periods, p => (p.From, p.To)));
        }

        [Fact]
        public void Signal_selection_applies_a_changed_group_only()
        {
            var selection = new Lorvitor.ApplicationModel.ViewModels.SignalSelection(null, "EEG");
            string applied = null;
            selection.Applied += (sender, e) => applied = e.Data;
            // OK stays disabled while the active group is still the initial EEG.
            Assert.False(selection.OK.CanExecute(null));

            selection.ActiveGroupId = "EOG";
            Assert.True(selection.OK.CanExecute(null));
            selection.OK.Execute(null);
            // Applied carries the chosen group id in e.Data, which the handler captured above.
            Assert.Equal("EOG", applied);
        }
    }
}
