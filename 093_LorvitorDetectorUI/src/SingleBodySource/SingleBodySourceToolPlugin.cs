/*
 * Recomputes the recording's single-body-source status for each day and stores it on the recording
 * info. RunTool checks that the workspace is loaded and asks for confirmation unless UI is
 * suppressed. It then runs ChangeSingleBodySource, either on the calling thread with a result
 * dialog or on a background thread without one. ChangeSingleBodySource gathers the PPI and raw
 * impedance signals and streams each covered, active day in 120-second epochs through
 * SingleBodySourceCalculator. When inputs are missing or no day is processed, it stores one failed
 * entry spanning all time instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Status;
using Lorvitor.SystemUI;
using BraneRix.DataEngine;
using BraneRix.DetectorLibrary.Components;

namespace Lorvitor.DetectorUI.SingleBodySource
{
    public sealed class SingleBodySourceToolPlugin : ToolPlugin
    {
        public SingleBodySourceToolPlugin()
        {
        }

        public override bool IsWorkspacePlugin => true;

        /// <summary>
        /// With supressUi true, no dialogs appear and the work runs on a background thread, so this
        /// call returns before the result is stored; with false, everything runs on the caller's
        /// thread.
        /// </summary>
        public override void RunTool(IWorkspace workspace, bool supressUi = false)
        {
            //Check if we have a valid recordingcheck
            if (workspace == null || !workspace.IsLoaded)
            {
                // An absent or unloaded workspace ends the tool silently, even with UI enabled.
                return;
            }

            //Ensure that we want to run this one
            var result = System.Windows.Forms.DialogResult.Yes;

            if (!supressUi)
            {
                result = MessageBoxEx.Show(Strings.Analysis_SingleBodySourceTool_Question, Strings.SingleBodySource, 
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            }

            // Because result stays Yes when the question is skipped, the suppressed path always
            // proceeds; a No answer ends the tool with no changes.
            if (supressUi || result == System.Windows.Forms.DialogResult.Yes)
            {
                //Warn that the single body source calculations are turned off. We still do the caulculation and save it but it is not displayed in the UI
                if (!Constants.Settings.CalculateAndDisplaySingleBodySource && !supressUi)
                {
                    MessageBoxEx.Show(Strings.SingleBodySourceTurnedOffWarning, Strings.SingleBodySourceTool);
                }

                if (!supressUi)
                {
                    ChangeSingleBodySource(workspace, false);
                }
                else //Create a thread
                {
                    // The thread copies the caller's UI culture so localized text matches, and
                    // being a background thread it does not keep the process alive.
                    var t = new Thread(() => { ChangeSingleBodySource(workspace, supressUi); })
                    {
                        Name = "LORVITOR Single Body Source Disabler",
                        IsBackground = true,
                        Priority = ThreadPriority.Normal,
                        CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                    };

                    //Prep it
                    t.Start();
                }
            }
        }

        /// <summary>
        /// Overwrites SingleBodySourceInfo on every path; the dialog is shown only when supressUi
        /// is false.
        /// </summary>
        private void ChangeSingleBodySource(IWorkspace workspace, bool supressUi)
        {
            var ppiPeriods = new Periods();

            var ppiSignal = workspace.Recording.Signals[SignalTypes.PPI];

            if (ppiSignal != null)
            {
                // ppiPeriods becomes the union of the PPI and impedance session periods, later
                // intersected with the active periods to choose days.
                ppiPeriods |= ppiSignal.Sessions.ToPeriods();
            }

            //Impedances
            var impedanceSignals = new Dictionary<string, ISignal>();
            var samplingRates = new Dictionary<string, double>();

            var signalNames = new List<string>();

            signalNames.Add(SignalTypes.LeftImpedanceRaw);
            signalNames.Add(SignalTypes.RightImpedanceRaw);

            foreach (var name in signalNames)
            {
                // Each name is resolved to a signal type before lookup; an absent signal is
                // skipped and left out of both dictionaries.
                var stype= workspace.Application.SignalTypes.Groups.Find(name);
                var signal = workspace.Recording.Signals[stype];

                if (signal != null)
                {
                    impedanceSignals.Add(name, signal);
                    samplingRates.Add(name, signal.Info.SamplingRate);
                    ppiPeriods |= signal.Sessions.ToPeriods();
                }
            }

            //Without impedance or PPI data the calculation fails
            if (!impedanceSignals.Any() || ppiSignal == null)
            {
                // Failure is recorded as one entry from DateTime.MinValue to MaxValue with status
                // Failed and value 0.0, rather than an empty list.
                workspace.Recording.Info.SingleBodySourceInfo = new List<SingleBodySourcePeriodInfo>
                {
                    new SingleBodySourcePeriodInfo(new Period(DateTime.MinValue, DateTime.MaxValue), SingleBodySourceStatus.Failed, 0.0)
                };

                if (!supressUi)
                    ShowToolDialog(workspace);

                return;
            }

            var singleBodySourceResults = new List<SingleBodySourcePeriodInfo>();

            // Each day gets a fresh reader and calculator, so no state carries over between days.
            foreach (var day in Days.From(ppiPeriods & workspace.Periods.Active))
            {
                //Set up the reader - process in 120 second epochs
                var streamReader = new SynchronousStreamReader(TimeSpan.FromSeconds(120), day.From, day.To);

                foreach (var s in impedanceSignals)
                {
                    // Process gets the impedance epochs (each against the PPI epoch).
                    streamReader.AddSignal(s.Key, new SignalDisplayFilter(s.Value, double.NaN, 10.0));
                }

                // PPI is added under the SignalTypes.PPI label, which later separates its epoch
                // from the impedance epochs.
                streamReader.AddSignal(SignalTypes.PPI, new SignalDisplayFilter(ppiSignal, double.NaN, 10.0));

                //Sets it up
                var singleBodySourceCalculator = new SingleBodySourceCalculator(samplingRates, ppiSignal.Info.SamplingRate, 120.0);
               
                //Now, do the loop, reading samples and do some processing
                while (!streamReader.IsAtEnd)
                {
                    // Only labels that have both a start time and samples become epochs, so a
                    // signal without samples in this step is left out.
                    var curTimes = streamReader.NextStartTimes();
                    var samples = streamReader.ReadSamples();

                    //Send it through the calculator
                    var epochs = new List<SingleBodySourceCalculator.EpochData>();

                    foreach (var curTime in curTimes)
                    {
                        if (samples.ContainsKey(curTime.Key))
                        {
                            epochs.Add(new SingleBodySourceCalculator.EpochData(curTime.Value, samples[curTime.Key], curTime.Key));
                        }
                    }

                    // FirstOrDefault passes null as the PPI epoch when PPI had no samples in this
                    // step.
                    singleBodySourceCalculator.Process(epochs.Where(e => e.Label != SignalTypes.PPI).ToList(), epochs.FirstOrDefault(e => e.Label == SignalTypes.PPI));
                }

                singleBodySourceResults.Add(new SingleBodySourcePeriodInfo(day, singleBodySourceCalculator.Result, singleBodySourceCalculator.NumericalResult));
            }

            // An empty list, meaning no active day had data, is replaced by the same failed
            // all-time entry.
            workspace.Recording.Info.SingleBodySourceInfo = singleBodySourceResults.Any() ? singleBodySourceResults : new List<SingleBodySourcePeriodInfo>
            {
                new SingleBodySourcePeriodInfo(new Period(DateTime.MinValue, DateTime.MaxValue), SingleBodySourceStatus.Failed, 0.0)
            };

            if (!supressUi)
                ShowToolDialog(workspace);
        }

        private void ShowToolDialog(IWorkspace workspace)
        {
            // The as cast yields null when the workspace provides no window service.
            var owner = workspace.GetService(typeof(System.Windows.Forms.IWin32Window)) as System.Windows.Forms.IWin32Window;
            var productInfoDialog = new SingleBodySourceToolDialog(workspace.Recording.Info.SingleBodySourceInfo);
            productInfoDialog.ShowDialog(owner);
        }

        public override string ID => Constants.ToolPlugins.SingleBodySource;
        
        public override string Name => Strings.SingleBodySource;
    }
}
