/*
 * Builds a fixed chain of detection phases that share managers owned by one
 * PediatricXpneaExpertPhase. The chain runs SpO2 artifact, desaturation, effort stop, cannula
 * artifact, breath duration and apnea/hypopnea detection, with the expert phase last. Separately,
 * it composes a text summary of the scoring rules from the same settings values.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.PSGPediatrics.Properties;

namespace BraneRix.PSGPediatrics
{
	public class PediatricApneaHypopneaDetector : DetectorBase<PediatricApneaHypopneaDetectorSettings>, IDisposable
	{
		private PediatricXpneaExpertPhase _expert;
		protected override void Initialize()
		{
			// Fails the analysis when it yields no scoring results.
			FailCondition = FailCondition.FailOnEmptyScoringResults;
			var settings = Settings.Values;

			// The expert is created before any phase is added, because each phase is handed one of
			// its managers.
			_expert = new PediatricXpneaExpertPhase(settings, Scorings.Active);

			AddPhase(new SpO2ArtifactPhase(settings.LowestSaturationValue, _expert.XpneaLinkManager));

			AddPhase(new DesaturationDetectorPhase(new DesaturationSettings(settings.DesatDrop), _expert.XpneaLinkManager, true));

			AddPhase(new EffortStopDetectorPhase(_expert.EffortManager));

			AddPhase(new CannulaFlowArtifactDetectorPhase("CannulaOnly", _expert.ArtifactManager));

			AddPhase(new BreathDurationPhase("CannulaFlow", _expert.BreathManager));

			AddPhase(new PediatricXpneaDetectorPhase("CannulaFlow", "Thermistor", settings, _expert.XpneaManager, _expert.BreathManager));

			// The expert is added after every phase that feeds its managers.
			AddPhase(_expert);
		}

		protected override string GetAnalysisDescription()
		{
			   var builder = new System.Text.StringBuilder();

			   var settings = Settings.Values;
			   // The apnea sentence is written only when the detector phase set an apnea input
			   // type, and the stream label is looked up through that type.
			   if (!String.IsNullOrEmpty(_expert.XpneaManager.ApneaInputType))
			   {
			       // The drop is shown as a percentage, so 0.90 becomes 90.
			       builder.AppendFormat(Resources.Strings.PedApneaAnalysisDescriptionFormat, settings.ApneaDropRatio * 100, Streams[_expert.XpneaManager.ApneaInputType].Source.Info.Label,
			           settings.MinimumNumberOfMissedBreaths, settings.LongestDuration.TotalSeconds);

			       // Exactly one clause is chosen, with the most combined case checked first. With
			       // all three flags on, as in the defaults, the first branch runs. If all three
			       // are off, nothing is appended.
			       if (settings.CentralHasMinimumDuration && settings.LinkToDesat && settings.LinkToArousal)
			       {
			           builder.AppendFormat(" " + Resources.Strings.PedCentDurationDesatArousal, settings.ShortestCentralDuration.TotalSeconds, settings.DesatDrop);
			       }
			       else if (settings.CentralHasMinimumDuration && settings.LinkToArousal)
			       {
			           builder.AppendFormat(" " + Resources.Strings.PedCentDurationArousal, settings.ShortestCentralDuration.TotalSeconds);
			       }
			       else if (settings.CentralHasMinimumDuration && settings.LinkToDesat)
			       {
			           builder.AppendFormat(" " + Resources.Strings.PedCentDurationDesat, settings.ShortestCentralDuration.TotalSeconds, settings.DesatDrop);
			       }
			       else if (settings.CentralHasMinimumDuration)
			       {
			           builder.AppendFormat(" " + Resources.Strings.PedCentDuration, settings.ShortestCentralDuration.TotalSeconds);
			       }
			       else if (settings.LinkToDesat && settings.LinkToArousal)
			       {
			           builder.AppendFormat(" " + Resources.Strings.PedCentDesatArousal, settings.DesatDrop);
			       }
			       else if (settings.LinkToArousal)
			       {
			           builder.Append(" " + Resources.Strings.PedCentArousal);
			       }
			       else if (settings.LinkToDesat)
			       {
			           builder.AppendFormat(" " + Resources.Strings.PedCentDesat, settings.DesatDrop);
			       }
			   }

			   if (!String.IsNullOrEmpty(_expert.XpneaManager.HypopneaInputType))
			   {
			       // Without a desat link, the stand-alone format is used and leaves out
			       // DesatDrop. Otherwise DesatDrop is passed as the last argument.
			       if (!settings.LinkToDesat)
			       {
			           builder.AppendFormat(Resources.Strings.PedHypopneaStandAloneAnalysisDescriptionFormat, settings.HypopneaDropRatio * 100,
			               Streams[_expert.XpneaManager.HypopneaInputType].Source.Info.Label, settings.MinimumNumberOfMissedBreaths, settings.LongestDuration.TotalSeconds);
			       }
			       else
			       {
			           builder.AppendFormat(Resources.Strings.PedHypopneaAnalysisDescriptionFormat, settings.HypopneaDropRatio * 100, Streams[_expert.XpneaManager.HypopneaInputType].Source.Info.Label,
			               settings.MinimumNumberOfMissedBreaths, settings.LongestDuration.TotalSeconds, settings.DesatDrop);
			       }
			   }

			   return builder.ToString();
		}

		/// <summary>
		/// Holds nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
