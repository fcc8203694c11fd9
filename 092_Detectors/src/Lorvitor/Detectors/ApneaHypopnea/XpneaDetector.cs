/*
 * Assembles the apnea/hypopnea detector as a chain of phases around one XpneaExpertPhase, and
 * writes a plain-language summary of the active scoring rules. The expert phase is created first
 * because its link, effort, artifact and xpnea managers are handed to the other phases, so those
 * phases share state through it; the expert phase itself is added last. GetAnalysisDescription
 * reads the expert phase's managers, so it depends on Initialize having set xpneaExpertPhase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.DetectorLibrary.Settings;

namespace Lorvitor.Detectors.ApneaHypopnea
{
    /// <summary>
    /// Runs an Xpnea Expert over the stream of data.
    /// </summary>
    public class XpneaDetector : DetectorBase<XpneaDetectorSettings>
    {
        /// <summary>
        /// Set in Initialize and kept so GetAnalysisDescription can read which input types and SpO2
        /// type its managers hold.
        /// </summary>
        private XpneaExpertPhase xpneaExpertPhase;

        protected override void Initialize()
        {
            FailCondition = FailCondition.SinglePhaseFails;

            xpneaExpertPhase = new XpneaExpertPhase(Settings.Base, Scorings.Active);
            // Both oximetry phases share XpneaLinkManager. The saturation floor and desaturation
            // drop come from Settings.Base, which must be non-null here.
            AddPhase(new SpO2ArtifactPhase(Settings.Base.LowestSaturationValue, xpneaExpertPhase.XpneaLinkManager));
            AddPhase(new DesaturationDetectorPhase(new DesaturationSettings(Settings.Base.DesaturationDrop), xpneaExpertPhase.XpneaLinkManager, false));
            AddPhase(new EffortStopDetectorPhase(xpneaExpertPhase.EffortManager));
            // The flow and effort stream names appear as literals in three phases and must stay
            // identical.
            AddPhase(new CannulaFlowArtifactDetectorPhase("flow_press.flow_press", xpneaExpertPhase.ArtifactManager));
            AddPhase(new XpneaDetectorPhase("effort.effort", "flow_press.flow_press", Settings.Base, xpneaExpertPhase.XpneaManager));
            AddPhase(new XtraHypopneaDetectorPhase("effort.effort", "flow_press.flow_press", Settings.Base, xpneaExpertPhase.XpneaManager));
            // Added after every phase that receives one of its managers.
            AddPhase(xpneaExpertPhase);
        }

        protected override string GetAnalysisDescription()
        {
            // Collects at most one apnea sentence and one hypopnea sentence, which are joined at
            // the end.
            var allSentences = new List<string>();

            var xpneaSettings = Settings.Base;
            // An apnea sentence is written only when the apnea manager has an input type. The drop
            // ratio is printed as a percentage (e.g. 0.9 becomes 90), followed by the input
            // stream's label and the shortest and longest event durations in seconds.
            if (!String.IsNullOrEmpty(xpneaExpertPhase.XpneaManager.ApneaInputType))
            {
                allSentences.Add(String.Format(Strings.ApneaAnalysisDescriptionFormat, 100 * xpneaSettings.ApneaDropRatio,
                    Streams[xpneaExpertPhase.XpneaManager.ApneaInputType].Source.Info.Label,
                    xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                    xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds));
            }
            // The hypopnea wording depends on four things: whether hypopneas link to
            // desaturations, whether an SpO2 type was found, whether they link to arousals, and
            // whether stand-alone scoring is on. Each call adds exactly one hypopnea sentence.
            if (!String.IsNullOrEmpty(xpneaExpertPhase.XpneaManager.HypopneaInputType))
            {
                // Without desaturation linking, the arousal flag alone picks between the
                // stand-alone format and the arousal-only format.
                if (!xpneaSettings.LinkHypopneasToDesats)
                {
                    if (!xpneaSettings.LinkHypopneasToArousals)
                    {
                        allSentences.Add(String.Format(Strings.HypopneaStandAloneAnalysisDescriptionFormat,
                            100 * xpneaSettings.HypopneaDropRatio,
                            Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                            xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                            xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds));
                    }
                    else
                    {
                        allSentences.Add(
                            String.Format(Strings.HypopneaAnalysisDescriptionFormatArousalLinkOnly,
                                100 * xpneaSettings.HypopneaDropRatio,
                                Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds));
                    }
                }
                else
                {
                    // Desaturation linking is on, but the link manager has no SpO2 type, so no
                    // desaturation wording is used.
                    if (String.IsNullOrEmpty(xpneaExpertPhase.XpneaLinkManager.SpO2Type))
                    {
                        // Stand-alone wording is used only when stand-alone scoring is on and
                        // arousal linking is off, with the stand-alone drop multiplied by 100.
                        // Every other combination falls to the arousal-only format.
                        if(xpneaSettings.ScoreHypopneasStandAlone && !xpneaSettings.LinkHypopneasToArousals)
                        {
                            allSentences.Add(String.Format(
                                Strings.HypopneaStandAloneAnalysisDescriptionFormat,
                                100*xpneaSettings.HypopneaDropPercentageStandAlone,
                                Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds));
                        }
                        else
                        {
                            allSentences.Add(
                                String.Format(Strings.HypopneaAnalysisDescriptionFormatArousalLinkOnly,
                                    100*xpneaSettings.HypopneaDropRatio,
                                    Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                    xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                    xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds));
                        }
                    }
                    else if (xpneaSettings.LinkHypopneasToArousals)
                    {
                        // With oximetry and arousal linking both on, the stand-alone flag adds the
                        // stand-alone drop as an extra format argument after the desaturation
                        // drop.
                        if(xpneaSettings.ScoreHypopneasStandAlone)
                        {
                            allSentences.Add(
                            String.Format(
                                // ReSharper disable once FormatStringProblem
                                Strings.HypopneaAnalysisDescriptionFormatDesatLinkOrArousalLinkOrStandAlone,
                                100*xpneaSettings.HypopneaDropRatio,
                                Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds,
                                xpneaSettings.DesaturationDrop, xpneaSettings.HypopneaDropPercentageStandAlone));
                        } 
                        else
                        {
                            allSentences.Add(
                            String.Format(
                                // ReSharper disable once FormatStringProblem
                                Strings.HypopneaAnalysisDescriptionFormatDesatLinkOrArousalLink,
                                100 * xpneaSettings.HypopneaDropRatio,
                                Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds,
                                xpneaSettings.DesaturationDrop));
                        }
                    }
                    else
                    {
                        // With oximetry but no arousal linking, the wording is desaturation-only,
                        // or desaturation-or-stand-alone when stand-alone scoring is on.
                        if (xpneaSettings.ScoreHypopneasStandAlone)
                        {
                            allSentences.Add(
                                String.Format(
                                    // ReSharper disable once FormatStringProblem
                                    Strings.HypopneaAnalysisDescriptionFormatDesatLinkOrStandAlone,
                                    100*xpneaSettings.HypopneaDropRatio,
                                    Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                    xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                    xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds,
                                    xpneaSettings.DesaturationDrop,
                                    xpneaSettings.HypopneaDropPercentageStandAlone));
                        }
                        else
                        {
                            allSentences.Add(String.Format(
                                            Strings.HypopneaAnalysisDescriptionFormatDesatLinkOnly,
                                            100 * xpneaSettings.HypopneaDropRatio,
                                            Streams[xpneaExpertPhase.XpneaManager.HypopneaInputType].Source.Info.Label,
                                            xpneaSettings.ShortestApneaHypopneaDuration.TotalSeconds,
                                            xpneaSettings.LongestApneaHypopneaDuration.TotalSeconds,
                                            xpneaSettings.DesaturationDrop));
                        }
                    }
                }
            }
            // Aggregate passes the running text as its first parameter (named sentence here) and
            // the next item as total. Each later sentence is therefore put in front, so apnea text
            // A and hypopnea text H give "H A". Select(o => o) returns the items unchanged, and
            // with no sentences the result is the empty string.
            return allSentences.Any() 
                ? allSentences.Select(o=>o).Aggregate((sentence, total) => total + " " + sentence)
                : string.Empty;
        }
    }
}
