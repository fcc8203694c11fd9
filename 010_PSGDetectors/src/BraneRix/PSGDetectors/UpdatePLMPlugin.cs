using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;

using Lorvitor.ScoringEngine.Core;

namespace BraneRix.PSGDetectors
{
    /// <summary>
    /// A tool that finds limb movements according to a set of rules,
    /// and changes their recording's markers accordingly.
    /// </summary>
    public sealed class UpdatePLMPlugin : ToolPlugin
    {
        public UpdatePLMPlugin()
        {
        }

        /// <summary>
        /// This returns <c>true</c> if a workspace is required to execute this tool.
        /// </summary>
        public override bool IsWorkspacePlugin
        {
            get { return true; }
        }

        /// <summary>
        /// Runs this tool.
        /// </summary>
        /// <param name="workspace">The workspace the tool is running in. This is required if this tool is a workspace tool.</param>
        public override void RunTool(IWorkspace workspace, bool supressUI = false)
        {
            // bail out if there's no workspace loaded (therefore no recording)
            if (workspace == null || !workspace.IsLoaded)
                return;


            // The owner may be null if the workspace offers no window service, and ShowDialog
            // accepts that.
            IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;

            List<Period> periodsToAdd = new List<Period>();  

            using (UpdatePLMToolDialog dialog = new UpdatePLMToolDialog(workspace))
            {
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    // With no signals chosen, nothing is removed or rebuilt.
                    if (dialog.Signals.Length == 0)
                        return;

                    // do some detection 
                    EventHandler<PeriodEventArgs> onPLMFound = null;

                    foreach (ISignal signal in dialog.Signals)
                    {

                        EventHandler<PeriodEventArgs> onPeriodFound = null;

                        // remove all markers of that signal type first, regardless of the method
                        IFindResult existingResults = workspace.Recording.Scorings.Active.Find((Expression)signal.Info.Type & (Expression)FullTypes.LimbMovements.Periodic);

                        foreach (Marker result in existingResults.ToMarkers())
                            ((IAddRemoveMarkers)workspace.Recording.Scorings.Active).Remove(result);

                        // add missing PLMs
                        IFindResult periodicResults = workspace.Recording.Scorings.Active.Find((Expression)signal.Info.Type & ((Expression)FullTypes.LimbMovement.Twitch | (Expression)FullTypes.LimbMovement.Default));


                        // In per-signal mode, each signal's limb movements are grouped on their
                        // own, using the intervals and count from the dialog.
                        if (!dialog.JoinIntoOnePLM)
                        {
                            // detect PLM in this signal alone and add them to the scoring
                            MarkerPeriodLocator plmLocator = new MarkerPeriodLocator(
                                1, -1,
                                dialog.MinimumLMInterval, dialog.MaximumLMInterval,
                                dialog.MinimumNumberOfLMs,
                                MarkerPeriodLocator.PeriodLocationMethod.YoungAASM);

                            plmLocator.Initialize();

                            plmLocator.PeriodFound += onPeriodFound;

                            foreach (Marker marker in periodicResults.ToMarkers())
                                plmLocator.Process(marker.Period);

                            // Flushes any series still open after the last marker.
                            plmLocator.FinalizeAll();
                        }
                        else
                        {
                            // collect the periods, they are sorted later
                            foreach (Marker marker in periodicResults.ToMarkers())
                                periodsToAdd.Add(marker.Period);
                        }
                    }


                    // create one big PLM
                    if (dialog.JoinIntoOnePLM)
                    {
                        // sort periods
                        periodsToAdd.Sort(delegate(Period a, Period b)
                        {
                            return a.From.CompareTo(b.From);
                        });

                        // use two locators:
                        // join into LMs
                        MarkerPeriodLocator plmLocator = new MarkerPeriodLocator(
                            0, -1,
                            dialog.MinimumLMInterval, dialog.MaximumLMInterval,
                            dialog.MinimumNumberOfLMs,
                            MarkerPeriodLocator.PeriodLocationMethod.YoungAASM);

                        plmLocator.Initialize();

                        plmLocator.PeriodFound += onPLMFound;

                        // join into PLMs
                        MarkerMergeLocator plmLocator2 = new MarkerMergeLocator(
                            0.5, 20, 0.5);

                        plmLocator2.Initialize();

                        plmLocator2.PeriodFound += delegate(object locator, PeriodEventArgs ev)
                        {
                            // Each merged period becomes a periodic limb-movement marker.
                            // (the Marker's third argument is a signal location; neither locator holds a Period)
                            Marker plm2 = new Marker(ev.Period, FullTypes.LimbMovement.Periodic);

                            ((IAddRemoveMarkers)workspace.Recording.Scorings.Active).Add(plm2);
                        };

                        foreach (Period period in periodsToAdd)
                            plmLocator2.Process(period);

                        // The merge locator is finalized first so its last merged period is
                        // reported before the first locator is flushed.
                        plmLocator2.FinalizeAll();

                        plmLocator.FinalizeAll();
                    }
                }
            }
        }

        /// <summary>
        /// A unique ID that identifies this tool.
        /// </summary>
        public override string ID
        {
            // The ID must stay stable, since the host identifies the tool by it.
            get { return "UpdatePLMPlugin"; }
        }

        /// <summary>
        /// The display name of this tool. This must be culture-specific.
        /// </summary>
        public override string Name
        {
            get
            {
                try
                {
                 // The invariant culture has an empty name and gets the English text. Cultures not
                 // listed, or a failure reading the culture, fall back to English below.
                 switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
                 {
                     case "":
                         return "Update PLMs";
                     case "de-DE":
                         return "PLMs aktualisieren";
                     case "fr-FR":
                         return "Mettre à jour PLM";
                     case "it-IT":
                         return "Aggiornamento PLM";
                     case "es-ES":
                         return "Actualización PLM";
                 }
                }
                catch { }

                return "Update PLMs";
            }
        }
    }

}
