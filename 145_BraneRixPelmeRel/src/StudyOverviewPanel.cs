/*
 * Shows an overview plot of up to five recorded days that overlap the workspace's active period,
 * with two drop-down menus that choose what the plot shows. PopulateControls is the entry point:
 * it adds the days to the plot first and only then builds both menus, because each menu hides
 * itself when the plot has no days. A menu click goes through a static handler to the delegate
 * stored on the clicked item. The signal-view delegates set view flags on every day and save the
 * choice in the application settings of the first day's workspace. The parameter delegate adds or
 * removes an identifier in that settings' parameter panel manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.ComponentModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.Settings;
using BraneRix.PelmeRel.ParameterManagers;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Controls.Buttons;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Panel displaying signal, spectro, staging and flattening over multiple nights 
    /// to skim for flattening and missing sensors.
    /// </summary>
    public sealed partial class StudyOverviewPanel : InfoPanel
    {
        /// <summary>
        /// Created on the first PopulateParameters call and reused after that.
        /// </summary>
        private ParameterManagers.ParameterManagers _parameters;

        /// <summary> 
        /// Constructs an instance of the OverviewPanel.
        /// </summary>
        public StudyOverviewPanel()
        {
            // Must run first, because the steps below set icons and positions on controls that
            // InitializeComponent creates.
            InitializeComponent();

            this.ResizeRedraw = true;
            this.Font = new Font("Tahoma", 8);
            Title     = Strings.SignalOverview;

            OverviewPlot.Focus();
            this.BackColor = Color.White;

            _signalViewMenuComboBox.Icon = Images.SettingsCog;
            _signalViewMenuComboBox.ClickIcon = Images.SettingsCogBlue;
            // Puts the signal menu 5 pixels to the right of the title, using the title bounds that
            // InitializeComponent has already applied from resources.
            _signalViewMenuComboBox.Left = _infoPanelTitle.Right + 5;

            _parameterViewComboBox.Icon = Images.SettingsCog;
            _parameterViewComboBox.ClickIcon = Images.SettingsCogBlue;
        }

        /// <summary>
        /// For the NightDayRecordingInfo control
        /// </summary>
        public NightDayRecordingInfo OverviewPlot => _overviewGraph;

        #region Event response functions

        /// <summary>
        /// Draws the panel and the overview plot
        /// </summary>
        /// <param name="canvas">Where the graph is drawn</param>
        public override void DrawTo(Graphics canvas)
        {
            // The base panel draws first, so the overview plot paints on top of it.
            base.DrawTo(canvas);

            OverviewPlot.DrawTo(canvas);
        }

        private void OnFlowLimitationMenuItemClicked(bool itemChecked)
        {
            // The setting is written only on the first pass, so it is saved once per click. When
            // there are no days, the loop body never runs and nothing is saved.
            var firstInSeries = true;
            foreach (var day in OverviewPlot.Days)
            {
                day.FlatteningViewVisible = itemChecked;
                if (firstInSeries)
                {
                    OverviewPlot.Days[0].Workspace.Application.Settings.SetBoolValue(OverviewSettingsModel.ShowFlatteningInOverview, day.FlatteningViewVisible);
                }

                firstInSeries = false;
            }
        }

        private void OnSpectrogramMenuItemClicked(bool itemChecked)
        {
            var firstInSeries = true;
            foreach (var day in OverviewPlot.Days)
            {
                // Every day gets the same checked state. Only the first pass saves it, as in the
                // flow-limitation handler.
                day.SpectrogramViewVisible = itemChecked;

                if (firstInSeries)
                {
                    OverviewPlot.Days[0].Workspace.Application.Settings.SetBoolValue(OverviewSettingsModel.ShowSpectogramInOverview, day.SpectrogramViewVisible);
                }

                firstInSeries = false;
            }
        }

        private void OnHypnogramMenuItemClicked(bool itemChecked)
        {
            var firstInSeries = true;
            foreach (var day in OverviewPlot.Days)
            {
                day.HypnogramViewActive = itemChecked;
                // Hypnogram and sleep stages exclude each other. Checking the hypnogram turns
                // sleep stages off (for example, true && !true gives false). Unchecking it leaves
                // sleep stages as they were.
                day.SleepStagesViewActive = day.SleepStagesViewActive && !itemChecked;
                // This runs on every pass and whatever the checked state is, so the sleep-stages
                // menu item ends up unchecked.
                _signalViewMenuComboBox.DeactivateItem(Strings.SleepStages);

                if (firstInSeries)
                {
                    OverviewPlot.Days[0].Workspace.Application.Settings.SetBoolValue(OverviewSettingsModel.ShowHypnogramInOverview, day.HypnogramViewActive);
                    OverviewPlot.Days[0].Workspace.Application.Settings.SetBoolValue(OverviewSettingsModel.ShowSleepStagesInOverview, day.SleepStagesViewActive);
                }

                firstInSeries = false;
            }
        }
        
        private void OnSleepStagesMenuItemClicked(bool itemChecked)
        {
            var firstInSeries = true;
            foreach (var day in OverviewPlot.Days)
            {
                day.SleepStagesViewActive = itemChecked;
                // This mirrors the hypnogram handler: checking sleep stages turns the hypnogram
                // off, and unchecking leaves it unchanged.
                day.HypnogramViewActive = day.HypnogramViewActive && !itemChecked;
                _signalViewMenuComboBox.DeactivateItem(Strings.Hypnogram);

                if (firstInSeries)
                {
                    // Both flags are saved, because this click may also have changed the
                    // hypnogram.
                    OverviewPlot.Days[0].Workspace.Application.Settings.SetBoolValue(OverviewSettingsModel.ShowHypnogramInOverview, day.HypnogramViewActive);
                    OverviewPlot.Days[0].Workspace.Application.Settings.SetBoolValue(OverviewSettingsModel.ShowSleepStagesInOverview, day.SleepStagesViewActive);
                }

                firstInSeries = false;
            }
        }

        internal void PopulateControls(IWorkspace workspace, LorvitorStartPageSheet sheet)
        {
            var days = workspace.GetDays();
            // Only the first five days in the list are looked at. Days that do not overlap the
            // active period are skipped and still count toward the five.
            for (var i = 0; i < days.Count && i < 5; i++) 
            {
                var period = days[i];
                if (!period.Overlaps(workspace.Periods.Active)) continue;

                // The statistics and the interpreter passed to AddDay cover only this overlap. The
                // display period can be wider.
                var intersect = period & workspace.Periods.Active;

                var statsInPeriod = workspace.Statistics.In(intersect);

                // Copying the fields drops fractions of a second and sets
                // DateTimeKind.Unspecified. By default the day starts where the active period
                // starts.
                var taggedFrom = new DateTime(intersect.From.Year, intersect.From.Month, intersect.From.Day, intersect.From.Hour, intersect.From.Minute, intersect.From.Second, DateTimeKind.Unspecified);
                // If the previous day also overlaps, this day is not the first one shown, so it
                // starts at its own full period start.
                if (i != 0 && days[i - 1].Overlaps(workspace.Periods.Active))
                {
                    taggedFrom = new DateTime(period.From.Year, period.From.Month, period.From.Day, period.From.Hour, period.From.Minute, period.From.Second, DateTimeKind.Unspecified);
                }

                var taggedTo = new DateTime(intersect.To.Year, intersect.To.Month, intersect.To.Day, intersect.To.Hour, intersect.To.Minute, intersect.To.Second, DateTimeKind.Unspecified);
                // Every day except the last ends at its own period end. The last day overlapping
                // the active period, judged against the full day list rather than the five-day
                // cap, ends where the active period ends.
                if (i != days.Count - 1 && days[i + 1].Overlaps(workspace.Periods.Active))
                {
                    taggedTo = new DateTime(period.To.Year, period.To.Month, period.To.Day, period.To.Hour, period.To.Minute, period.To.Second, DateTimeKind.Unspecified);
                }

                // If the built times run backwards, the end moves one day later. For example, a
                // start of 22:00 and an end of 06:00 on the same date become an end of 06:00 on
                // the next date.
                if (taggedFrom > taggedTo)
                {
                    taggedTo = taggedTo.AddDays(1);
                }

                OverviewPlot.AddDay(workspace, sheet, statsInPeriod, workspace.StatsInterpreterIn(intersect), new Period(taggedFrom, taggedTo));
            }

            // Both menus read OverviewPlot.Days, so they must be built after the loop has added
            // the days.
            PopulateMenuComboBox();
            PopulateParameters();
        }

        private void PopulateMenuComboBox()
        {
            // With no days there is nothing to configure, so the menu is hidden.
            if (OverviewPlot.Days.Length == 0)
            {
                _signalViewMenuComboBox.Visible = false;
                return;
            }
            
            // Flow limitation is always offered. Its initial check comes from the first day's
            // current flattening flag.
            _signalViewMenuComboBox.Items.Clear();
            _signalViewMenuComboBox.Items.Add(new LabelledAction(Strings.FlowLimitation, OnFlowLimitationMenuItemClicked));
            if (OverviewPlot.Days.First().FlatteningViewVisible)
            {
                _signalViewMenuComboBox.ActivateItem(Strings.FlowLimitation);
            }
            
            // Spectrogram and staging items are added only when the first day reports that they
            // are available.
            if (OverviewPlot.Days.First().SpectrogramAvailable)
            {
                _signalViewMenuComboBox.Items.Add(new LabelledAction(Strings.Spectrogram, OnSpectrogramMenuItemClicked)); 
                if (OverviewPlot.Days.First().SpectrogramViewVisible)
                {
                    _signalViewMenuComboBox.ActivateItem(Strings.Spectrogram);
                }
            }
            
            if (OverviewPlot.Days.First().SleepStagesAvailable)
            {
                _signalViewMenuComboBox.Items.Add(new LabelledAction(Strings.Hypnogram, OnHypnogramMenuItemClicked));
                _signalViewMenuComboBox.Items.Add(new LabelledAction(Strings.SleepStages, OnSleepStagesMenuItemClicked));

                // Unlike flattening, the initial checks here come from the saved settings. The
                // hypnogram defaults to off and sleep stages default to on.
                if (OverviewPlot.Days.First().Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowHypnogramInOverview, false))
                {
                    _signalViewMenuComboBox.ActivateItem(Strings.Hypnogram);
                }

                if (OverviewPlot.Days.First().Workspace.Application.Settings.GetBoolValue(OverviewSettingsModel.ShowSleepStagesInOverview, true))
                {
                    _signalViewMenuComboBox.ActivateItem(Strings.SleepStages);
                }
            }

            _signalViewMenuComboBox.ComboBoxItemClickedChanged += OnSettingsMenuItemClicked;
            _signalViewMenuComboBox.Visible = true;
        }

        private static void OnSettingsMenuItemClicked(object sender, ComboBoxItemClickedArgs e)
        {
            // Items that are not LabelledAction are ignored. Otherwise the item's delegate runs
            // with the new checked state, which reaches one of the four view handlers above.
            if (!(e.Item is LabelledAction labelledAction)) return;
            labelledAction.Action(e.Checked);
        }

        private static void OnParameterMenuItemClicked(object sender, ComboBoxItemClickedArgs e)
        {
            // The item's own Id is passed back with the checked state, so OnParameterSelected
            // knows which parameter to add or remove.
            if (!(e.Item is LabelledFunc labelledFunc)) return;
            labelledFunc.Action(e.Checked, labelledFunc.Id);
        }

        private void PopulateParameters()
        {
            // Hidden for the same reason as the signal menu: the parameter panel manager is
            // reached through the first day.
            if (OverviewPlot.Days.Length == 0)
            {
                _parameterViewComboBox.Visible = false;
                return;
            }

            _parameters ??= new ParameterManagers.ParameterManagers();

            var parameterPanelManager = OverviewPlot.Days[0].Workspace.Application.Settings.ParameterPanelManager;
            _parameterViewComboBox.ComboBoxItemClickedChanged += OnParameterMenuItemClicked;
            _parameterViewComboBox.DropDownHeight = 1000;

            // Each key forms one group of menu entries, in the order GetKeys returns them.
            var keysList = _parameters.GetKeys();
            for (var i = 0; i < keysList.Count; i++)
            {
                var ksList = keysList[i];
                var parametersList = _parameters.GetByKey(ksList);
                foreach (var parameter in parametersList)
                {
                    // The first element of ComboboxIdentifier is the identifier stored on the item
                    // and checked against the panel manager. The second element is what
                    // ActivateItem uses to check the entry.
                    var (item1, item2) = parameter.ComboboxIdentifier;
                    _parameterViewComboBox.Items.Add(new LabelledFunc(item1, item2, OnParameterSelected));
                    if (parameterPanelManager.IsEnabled(item1))
                    {
                        _parameterViewComboBox.ActivateItem(item2);
                    }
                }

                // Dividers go only between groups. For example, three keys give two dividers and
                // none after the last group.
                if (i < keysList.Count - 1)
                    _parameterViewComboBox.AddDividerLine();
            }
        }

        private void OnParameterSelected(bool isChecked, string identifier)
        {
            // Checking an entry adds its identifier to the first day's parameter panel manager,
            // and unchecking removes it. The return keeps the two paths apart.
            if (isChecked)
            {
                OverviewPlot.Days[0].Workspace.Application.Settings.ParameterPanelManager.Add(identifier);
                return;
            }

            OverviewPlot.Days[0].Workspace.Application.Settings.ParameterPanelManager.Remove(identifier);
        }
        #endregion
    }
}
