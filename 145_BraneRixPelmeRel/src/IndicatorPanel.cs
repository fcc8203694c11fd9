/*
 * Shows two status buttons, one with a signal-quality percentage and one with the single body
 * source state, each colored and given an icon by thresholds. Setting Workspace subscribes to
 * period, settings, recording, analysis and marker events once the workspace has loaded. Almost
 * every one of those events only enables the update timer, so a burst of events ends in a single
 * refresh. On a tick, if the workspace is loaded and the sheet is visible, both buttons are
 * restyled, given a common width, and the timer stops. LabelledAction pairs a label with an
 * Action<bool> and returns the label from ToString.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvitor;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Extensions;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Status;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Forms.Controls;
using CommonImages = Lorvitor.CommonImages.Images;
using PrimaryColors = Lorvitor.CommonStyles.Colors.Black;

namespace BraneRix.PelmeRel
{
    public partial class IndicatorPanel : UserControl
    {
        /// <summary>
        /// Null until the Workspace property is set; the event handlers are attached only while it
        /// refers to a workspace.
        /// </summary>
        private IWorkspace _workspace;
        private LorvitorStartPageSheet _sheet;
        /// <summary>
        /// Created once in the constructor; its text for the single body source button is replaced
        /// on every content refresh.
        /// </summary>
        private readonly ToolTip _singleBodyToolTip;
        private string _singleBodyToolTipText = string.Empty;

        /// <summary>
        /// Replaces the designer placeholder texts with the Strings values and gives normal, hover
        /// and click states the same neutral colors, so the buttons keep one look when pointed at
        /// or pressed until the first timer refresh restyles them.
        /// </summary>
        public IndicatorPanel()
        {
            // Must run first, because it creates the buttons and the timer that the rest of the
            // constructor configures.
            InitializeComponent();

            _singleBodyToolTip = new ToolTip();

            _signalQualityButton.Font = Fonts.Tahoma.Regular.Px12;
            _signalQualityButton.Image = CommonImages.Yellow_Circle_Question_Mark;
            _signalQualityButton.Text = Strings.SignalQuality;

            _singleBodySourceButton.Font = Fonts.Tahoma.Regular.Px12;
            _singleBodySourceButton.Image = CommonImages.Yellow_Circle_Question_Mark;
            _singleBodySourceButton.Text = Strings.SingleBodySource;

            _signalQualityButton.ForeColor = PrimaryColors.Text;
            _signalQualityButton.BorderColor = PrimaryColors.FortyPercent;
            _signalQualityButton.BackColor = Color.White;

            _singleBodySourceButton.ForeColor = PrimaryColors.Text;
            _singleBodySourceButton.BorderColor = PrimaryColors.FortyPercent;
            _singleBodySourceButton.BackColor = Color.White;

            _signalQualityButton.HoverForeColor = PrimaryColors.Text;
            _signalQualityButton.HoverBorderColor = PrimaryColors.FortyPercent;
            _signalQualityButton.HoverBackColor = Color.White;

            _singleBodySourceButton.HoverForeColor = PrimaryColors.Text;
            _singleBodySourceButton.HoverBorderColor = PrimaryColors.FortyPercent;
            _singleBodySourceButton.HoverBackColor = Color.White;

            _signalQualityButton.ClickForeColor = PrimaryColors.Text;
            _signalQualityButton.ClickBorderColor = PrimaryColors.FortyPercent;
            _signalQualityButton.ClickBackColor = Color.White;

            _singleBodySourceButton.ClickForeColor = PrimaryColors.Text;
            _singleBodySourceButton.ClickBorderColor = PrimaryColors.FortyPercent;
            _singleBodySourceButton.ClickBackColor = Color.White;
        }

        /// <summary>
        /// Assigning the current value again does nothing. Before the field changes,
        /// UnwireWorkspace runs on the old workspace, because it reads _workspace to find what to
        /// detach. A loaded workspace is wired and scheduled for refresh at once; otherwise wiring
        /// waits for LoadingFinished.
        /// </summary>
        public IWorkspace Workspace
        {
            get => _workspace;
            set
            {
                if (_workspace == value) return;
                if (_workspace != null)
                {
                    UnwireWorkspace();
                }

                _workspace = value;
                if (_workspace != null)
                {
                    if (_workspace.IsLoaded)
                    {
                        WireWorkspace();
                        EnableTimer();
                    }
                    else
                    {
                        _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches MarkersChanged on the new sheet. The sheet also gates refreshes, since
        /// OnUpdateTimerTick restyles the buttons only while the sheet is visible.
        /// </summary>
        public LorvitorStartPageSheet Sheet
        {
            get { return _sheet; }
            set
            {
                _sheet = value;
                if (_sheet != null)
                {
                    _sheet.MarkersChanged += OnSheetMarkerDataReady;
                }
            }
        }

        /// <summary>
        /// LoadingFinished stays attached here, so each later load that finishes runs
        /// OnWorkspaceLoadingFinished and wires again.
        /// </summary>
        private void WireWorkspace()
        {
            _workspace.Periods.ActivePeriodChanged += Periods_ActiveChanged;
            _workspace.Periods.AnalysisPeriodsChanged += Periods_AnalysisChanged;
            _workspace.LoadingFinished += OnWorkspaceLoadingFinished;
            _workspace.Application.Settings.SettingsChanged += OnSettingsChanged;

            if (_sheet != null)
            {
                // Removing before adding leaves one MarkersChanged subscription when the Sheet
                // setter has already attached the same handler.
                _sheet.MarkersChanged -= OnSheetMarkerDataReady;
                _sheet.MarkersChanged += OnSheetMarkerDataReady;
            }

            // Recording and Analysis can be null, so their events are attached only when the
            // objects exist at wiring time.
            if (_workspace.Recording != null)
            {
                _workspace.Recording.Scorings.Active.QuerySourceChanged += Markers_SourceChanged;
                _workspace.Recording.Info.InfoChanged += RecordingInfo_Changed;
            }

            if (_workspace.Analysis != null)
            {
                _workspace.Analysis.AnalysisStarted += Analysis_AnalysisStarted;
                _workspace.Analysis.AnalysisEnded += Analysis_AnalysisEnded;
            }

            // The marker service is optional; if GetService returns null or some other type, the
            // pattern match fails and these events are skipped.
            if (_workspace.GetService(typeof(IMarkerChangedService)) is IMarkerChangedService service)
            {
                service.MarkerAdded += MarkersChangedService_MarkerAdded;
                service.MarkerRemoved += MarkersChangedService_MarkerRemoved;
            }
        }

        /// <summary>
        /// Mirrors WireWorkspace and reads the same nested objects again, so it detaches from
        /// whatever Recording, Analysis and marker service the workspace holds now.
        /// </summary>
        private void UnwireWorkspace()
        {
            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;

            _workspace.Periods.ActivePeriodChanged -= Periods_ActiveChanged;
            _workspace.Periods.AnalysisPeriodsChanged -= Periods_AnalysisChanged;
            _workspace.Application.Settings.SettingsChanged -= OnSettingsChanged;

            if (_workspace.Recording != null)
            {
                _workspace.Recording.Scorings.Active.QuerySourceChanged -= Markers_SourceChanged;
                _workspace.Recording.Info.InfoChanged -= RecordingInfo_Changed;
            }

            if (_workspace.Analysis != null)
            {
                _workspace.Analysis.AnalysisStarted -= Analysis_AnalysisStarted;
                _workspace.Analysis.AnalysisEnded -= Analysis_AnalysisEnded;
            }

            if (_workspace.GetService(typeof(IMarkerChangedService)) is IMarkerChangedService mcService)
            {
                mcService.MarkerAdded -= MarkersChangedService_MarkerAdded;
                mcService.MarkerRemoved -= MarkersChangedService_MarkerRemoved;
            }

            if (_sheet != null)
            {
                _sheet.MarkersChanged -= OnSheetMarkerDataReady;
            }
        }

        /// <summary>
        /// BeginInvoke posts the repaint to the UI thread without blocking the thread that raised
        /// the event. Unlike the other handlers, it repaints at once instead of enabling the timer,
        /// since EnableTimer does nothing while analysis runs.
        /// </summary>
        private void Analysis_AnalysisStarted(object sender, AnalysisEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(AnalysisStarted));
                return;
            }

            AnalysisStarted();
        }

        private void AnalysisStarted()
        {
            Refresh();
        }

        /// <summary>
        /// Like the handlers below, it only schedules a timer refresh, switching to the UI thread
        /// first when needed.
        /// </summary>
        private void RecordingInfo_Changed(object sender, EventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void Markers_SourceChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void MarkersChangedService_MarkerAdded(object sender, MarkerEventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void MarkersChangedService_MarkerRemoved(object sender, MarkerEventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void Periods_ActiveChanged(object sender, EventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void Periods_AnalysisChanged(object sender, EventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        private void OnSheetMarkerDataReady(object sender, EventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        /// <summary>
        /// Enabling here lets the buttons pick up results from the finished analysis, provided
        /// AnalysisRunning already reports false when this event arrives.
        /// </summary>
        private void Analysis_AnalysisEnded(object sender, AnalysisEventArgs e)
        {
            this.InvokeIfRequired(EnableTimer);
        }

        /// <summary>
        /// Detaches itself first, because WireWorkspace attaches this same handler again; skipping
        /// that step would add a second subscription on every load.
        /// </summary>
        private void OnWorkspaceLoadingFinished(object sender, RecordingArgs e)
        {
            _workspace.LoadingFinished -= OnWorkspaceLoadingFinished;
            WireWorkspace();
            if (!_workspace.AnalysisRunning)
            {
                EnableTimer();
            }
        }

        /// <summary>
        /// Refreshes are deferred while analysis runs; AnalysisEnded calls this again afterwards.
        /// Enabling an already running timer just leaves it running, so repeated events collapse
        /// into one tick.
        /// </summary>
        private void EnableTimer()
        {
            if (!_workspace.AnalysisRunning && _updateTimer != null)
            {
                _updateTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Acts as a one-shot refresh. If the workspace is loaded but the sheet is missing or
        /// hidden, the timer stays enabled and retries on every tick until the sheet becomes
        /// visible. If the workspace is null or not loaded, the timer stops without a refresh.
        /// </summary>
        private void OnUpdateTimerTick(object sender, EventArgs e)
        {
            if (_workspace != null && _workspace.IsLoaded)
            {
                if (_sheet != null && _sheet.IsVisible)
                {
                    InvalidateContent();
                    _updateTimer.Enabled = false;
                }
            }
            else
            {
                _updateTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Single body source goes first, because UpdateSignalQualityButton ends with
        /// AdjustButtonWidths, which measures the final text and image of both buttons.
        /// </summary>
        private void InvalidateContent()
        {
            this.InvokeIfRequired(
                () =>
                {
                    UpdateSingleBodySourceButton();
                    UpdateSignalQualityButton();
                });
        }

        /// <summary>
        /// Visibility follows the setting, but the button is restyled either way. Gray wins when
        /// there is no info or any period is Unknown; otherwise yellow if any period has
        /// PoorSignalQuality; otherwise green. For example, periods [Unknown, PoorSignalQuality]
        /// give gray, because the Unknown check comes first.
        /// </summary>
        private void UpdateSingleBodySourceButton()
        {
            _singleBodySourceButton.Visible = Constants.Settings.CalculateAndDisplaySingleBodySource;

            IReadOnlyCollection<SingleBodySourcePeriodInfo> infoList = _workspace?.Recording?.Info?.SingleBodySourceInfo;
            if (infoList == null || infoList.Count == 0 ||
                infoList.Any(sbspi => sbspi.Status == SingleBodySourceStatus.Unknown))
            {
                _singleBodySourceButton.BorderColor = PrimaryColors.FortyPercent;
                _singleBodySourceButton.ClickBorderColor = PrimaryColors.FortyPercent;
                _singleBodySourceButton.HoverBorderColor = PrimaryColors.FortyPercent;
                _singleBodySourceButton.BackColor = PrimaryColors.TenPercent;
                _singleBodySourceButton.HoverBackColor = PrimaryColors.TenPercent;
                _singleBodySourceButton.ClickBackColor = PrimaryColors.TenPercent;

                _singleBodySourceButton.Image = CommonImages.GrayCircleSmall;
            }
            else if (infoList.Any(sbspi => sbspi.Status == SingleBodySourceStatus.PoorSignalQuality))
            {
                _singleBodySourceButton.BorderColor = Lorvitor.CommonStyles.Colors.Yellow.FortyPercent;
                _singleBodySourceButton.ClickBorderColor = Lorvitor.CommonStyles.Colors.Yellow.FortyPercent;
                _singleBodySourceButton.HoverBorderColor = Lorvitor.CommonStyles.Colors.Yellow.FortyPercent;
                _singleBodySourceButton.BackColor = Lorvitor.CommonStyles.Colors.Yellow.TenPercent;
                _singleBodySourceButton.HoverBackColor = Lorvitor.CommonStyles.Colors.Yellow.TenPercent;
                _singleBodySourceButton.ClickBackColor = Lorvitor.CommonStyles.Colors.Yellow.TenPercent;
                _singleBodySourceButton.Image = CommonImages.Yellow_Circle_Question_Mark;
            }
            else
            {
                _singleBodySourceButton.BorderColor = Lorvitor.CommonStyles.Colors.Green.FortyPercent;
                _singleBodySourceButton.ClickBorderColor = Lorvitor.CommonStyles.Colors.Green.FortyPercent;
                _singleBodySourceButton.HoverBorderColor = Lorvitor.CommonStyles.Colors.Green.FortyPercent;
                _singleBodySourceButton.BackColor = Lorvitor.CommonStyles.Colors.Green.TenPercent;
                _singleBodySourceButton.HoverBackColor = Lorvitor.CommonStyles.Colors.Green.TenPercent;
                _singleBodySourceButton.ClickBackColor = Lorvitor.CommonStyles.Colors.Green.TenPercent;

                _singleBodySourceButton.Image = CommonImages.IconCheck;
            }

            // The tooltip is built from the same list that chose the color, so the two always
            // describe the same data.
            _singleBodyToolTipText = CreateSingleBodySourceToolTipText(infoList);
            _singleBodyToolTip.SetToolTip(_singleBodySourceButton, _singleBodyToolTipText);
        }

        /// <summary>
        /// Null or empty gives the Unknown text, and one entry gives its status text without a day
        /// prefix. Two or more entries give one line each, numbered from 1 in enumeration order:
        /// three entries give "Day 1: …", "Day 2: …" and "Day 3: …", each ending in a newline from
        /// AppendLine.
        /// </summary>
        private string CreateSingleBodySourceToolTipText(IReadOnlyCollection<SingleBodySourcePeriodInfo> infoList)
        {
            if (infoList == null || infoList.Count == 0)
            {
                return SingleBodySourceStatus.Unknown.ToText();
            }

            if (infoList.Count == 1)
            {
                return infoList.First().Status.ToText();
            }

            StringBuilder sb = new StringBuilder();
            int dayCount = 1;
            foreach (var info in infoList)
            {
                sb.AppendLine($"{Strings.Day} {dayCount}: {info.Status.ToText()}");
                dayCount++;
            }

            return sb.ToString();
        }

        /// <summary>
        /// A null quality is treated as 0.0, so it shows as red "0%". NaN hides the button, though
        /// its text is still set. Thresholds are strict: above 0.85 is green, above 0.6 is yellow,
        /// anything else is red, so exactly 0.85 is yellow and exactly 0.6 is red. For example,
        /// 0.876 gives the text "88%" followed by the label, with a green check.
        /// </summary>
        private void UpdateSignalQualityButton()
        {
            double signalQuality = Workspace.GetSignalQuality(true) ?? 0.0d;
            string text = $"{signalQuality * 100d:0}% {Strings.SignalQuality}";
            _signalQualityButton.Text = text;
            // Shown again on every refresh, so a button hidden after a NaN reappears once a real
            // value arrives.
            _signalQualityButton.Visible = true;

            if (double.IsNaN(signalQuality))
            {
                _signalQualityButton.Visible = false;
            }
            else if (signalQuality > 0.85)
            {
                _signalQualityButton.BorderColor = Lorvitor.CommonStyles.Colors.Green.FortyPercent;
                _signalQualityButton.ClickBorderColor = Lorvitor.CommonStyles.Colors.Green.FortyPercent;
                _signalQualityButton.HoverBorderColor = Lorvitor.CommonStyles.Colors.Green.FortyPercent;
                _signalQualityButton.BackColor = Lorvitor.CommonStyles.Colors.Green.TenPercent;
                _signalQualityButton.HoverBackColor = Lorvitor.CommonStyles.Colors.Green.TenPercent;
                _signalQualityButton.ClickBackColor = Lorvitor.CommonStyles.Colors.Green.TenPercent;

                _signalQualityButton.Image = CommonImages.IconCheck;
            }
            else if (signalQuality > 0.6)
            {
                _signalQualityButton.BorderColor = Lorvitor.CommonStyles.Colors.Yellow.FortyPercent;
                _signalQualityButton.ClickBorderColor = Lorvitor.CommonStyles.Colors.Yellow.FortyPercent;
                _signalQualityButton.HoverBorderColor = Lorvitor.CommonStyles.Colors.Yellow.FortyPercent;
                _signalQualityButton.BackColor = Lorvitor.CommonStyles.Colors.Yellow.TenPercent;
                _signalQualityButton.HoverBackColor = Lorvitor.CommonStyles.Colors.Yellow.TenPercent;
                _signalQualityButton.ClickBackColor = Lorvitor.CommonStyles.Colors.Yellow.TenPercent;

                _signalQualityButton.Image = CommonImages.Yellow_Circle_Question_Mark;
            }
            else
            {
                _signalQualityButton.BorderColor = Lorvitor.CommonStyles.Colors.Red.FortyPercent;
                _signalQualityButton.ClickBorderColor = Lorvitor.CommonStyles.Colors.Red.FortyPercent;
                _signalQualityButton.HoverBorderColor = Lorvitor.CommonStyles.Colors.Red.FortyPercent;
                _signalQualityButton.BackColor = Lorvitor.CommonStyles.Colors.Red.TenPercent;
                _signalQualityButton.HoverBackColor = Lorvitor.CommonStyles.Colors.Red.TenPercent;
                _signalQualityButton.ClickBackColor = Lorvitor.CommonStyles.Colors.Red.TenPercent;

                _signalQualityButton.Image = CommonImages.Red_Circle_X;
            }

            AdjustButtonWidths();
        }

        /// <summary>
        /// Each button's width is its text width, image width, image-to-text gap, left and right
        /// padding, and twice the corner radius. The larger result goes to both buttons so they
        /// line up in the top-down flow. Example: text 100.4 + image 16 + gap 7 + padding 6 + 6 +
        /// radius 4 × 2 = 143.4, rounded up to 144.
        /// </summary>
        private void AdjustButtonWidths()
        {
            // The Graphics object is used only for text measurement and is disposed by the using
            // block.
            using (Graphics g = CreateGraphics())
            {
                var sqBounds = g.MeasureString(_signalQualityButton.Text, _signalQualityButton.Font);
                var sbssBounds = g.MeasureString(_singleBodySourceButton.Text, _singleBodySourceButton.Font);

                int width = (int)Math.Ceiling(Math.Max(
                    sqBounds.Width + _signalQualityButton.Image.Width + _signalQualityButton.ImageTextPadding +
                    _signalQualityButton.Padding.Left + _signalQualityButton.Padding.Right +
                    _signalQualityButton.CornerRadius * 2,
                    sbssBounds.Width + _singleBodySourceButton.Image.Width + _singleBodySourceButton.ImageTextPadding +
                    _singleBodySourceButton.Padding.Left + _singleBodySourceButton.Padding.Right +
                    _singleBodySourceButton.CornerRadius * 2));

                _signalQualityButton.Width = _singleBodySourceButton.Width = width;
            }
        }
    }

    /// <summary>
    /// Holds a display label and an action that takes a bool. ToString returns the label, so list
    /// controls that show items through ToString display the label.
    /// </summary>
    internal class LabelledAction
    {
        public LabelledAction(string label, Action<bool> action)
        {
            Label = label;
            Action = action;
        }

        public string Label { get; }
        public Action<bool> Action { get; }

        public override string ToString()
        {
            return Label;
        }
    }
}
