/*
 * Registers report parameters for spike trains and sleep stages with the host's parameter
 * registry. Each parameter is a DynamicParameter wrapped around one static getter. When the
 * ParameterPlugin base asks for registration, OnRegisterParameters adds the sleep parameters first
 * and the spike parameters second, each with a name, a label, a category and, for most, a unit.
 * Nothing is computed at registration; each getter runs later against the IWorkspace it is given
 * and reads workspace.ActiveStatistics again on every call. Spike getters pass their numbers
 * through ReportFormat, while sleep getters return plain numbers in minutes or percent, and the
 * class keeps no fields, so calls share no state.
 */
namespace BraneRix.GeneralParameters
{
	using System;
	using BraneRix.ComponentModel;
	using BraneRix.ReportEngine;

	/// <summary>
	/// The plugin's work is registration plus the static getters below. The getters reach data only
	/// through their workspace argument, never through instance state.
	/// </summary>
	public class EVRALIXParametersPlugin : ParameterPlugin
	{
		public override string ID
		{
			get
			{
				return g.fw(-1614718531);
			}
		}

		public override string Name
		{
			get
			{
				return g.fw(-1614718566);
			}
		}

		public override Version Version
		{
			get
			{
				// A new Version instance is built on every read, so two reads are equal by value
				// but never the same reference.
				return new Version(1, 0, 0);
			}
		}

		/// <summary>
		/// Called by the ParameterPlugin base with the registry to fill. The sleep parameters are
		/// added before the spike parameters, so any consumer that lists parameters in insertion
		/// order sees them in that order.
		/// </summary>
		protected override void OnRegisterParameters(IParameters parameters)
		{
			this.RegisterSleepParameters(parameters);
			this.RegisterSpikeParameters(parameters);
		}

		/// <summary>
		/// Registers seven spike-train parameters, all under one shared CategoryLabel value. Each
		/// block builds a DynamicParameter around a getter, sets Name, Label, CategoryLabel and,
		/// where present, Unit, then calls Add. The local variable is reused, so every block must
		/// assign a new DynamicParameter before setting properties; otherwise it would overwrite
		/// fields of the object already added.
		/// </summary>
		private void RegisterSpikeParameters(IParameters parameters)
		{
			// The train count is the only spike parameter with no Unit assigned.
			DynamicParameter parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetTrainCount));
			parameter.Name = g.fw(-1614718591);
			parameter.Label = g.fw(-1614718488);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameters.Add(parameter);

			// The total train duration is formatted in minutes. Its Unit value is the same one
			// every sleep duration and latency uses, and those getters also return minutes.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetTrainTotalDuration));
			parameter.Name = g.fw(-1614718526);
			parameter.Label = g.fw(-1614718674);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			// The train time percentage uses the same Unit value as all eleven sleep percentage
			// parameters.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetTrainTimePercentage));
			parameter.Name = g.fw(-1614718600);
			parameter.Label = g.fw(-1614718627);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			// Mean, longest and shortest train durations share one Unit value, in line with their
			// DurationSeconds formatting in the getters.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetTrainMeanDuration));
			parameter.Name = g.fw(-1614718793);
			parameter.Label = g.fw(-1614718840);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameter.Unit = g.fw(-1614718750);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetTrainLongestDuration));
			parameter.Name = g.fw(-1614718758);
			parameter.Label = g.fw(-1614718913);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameter.Unit = g.fw(-1614718750);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetTrainShortestDuration));
			parameter.Name = g.fw(-1614718967);
			parameter.Label = g.fw(-1614718867);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameter.Unit = g.fw(-1614718750);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSpikesPerTrain));
			parameter.Name = g.fw(-1614718906);
			parameter.Label = g.fw(-1614718054);
			parameter.CategoryLabel = g.fw(-1614718507);
			parameter.Unit = g.fw(-1614718750);
			parameters.Add(parameter);
		}

		/// <summary>
		/// Registers thirty-four sleep parameters: eleven stage durations, eleven percentages for
		/// the same stages in the same order, and twelve latencies. All share one CategoryLabel
		/// value. Durations and latencies share one Unit value and percentages share another. Each
		/// block follows the same create, fill and Add pattern as the spike registration,
		/// reassigning the reused variable to a new object every time.
		/// </summary>
		private void RegisterSleepParameters(IParameters parameters)
		{
			DynamicParameter parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetWakeDuration));
			parameter.Name = g.fw(-1614717962);
			parameter.Label = g.fw(-1614717986);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetActiveWakeDuration));
			parameter.Name = g.fw(-1614718158);
			parameter.Label = g.fw(-1614718192);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetParadoxicalDuration));
			parameter.Name = g.fw(-1614718095);
			parameter.Label = g.fw(-1614718105);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetRemDuration));
			parameter.Name = g.fw(-1614718131);
			parameter.Label = g.fw(-1614718286);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			// Slow-wave duration is computed from one combined stage set (see
			// GetSlowWaveDuration), not by adding the SWS1 and SWS2 parameters registered next.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSlowWaveDuration));
			parameter.Name = g.fw(-1614718309);
			parameter.Label = g.fw(-1614718336);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSws1Duration));
			parameter.Name = g.fw(-1614718231);
			parameter.Label = g.fw(-1614718255);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSws2Duration));
			parameter.Name = g.fw(-1614718407);
			parameter.Label = g.fw(-1614718431);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN1Duration));
			parameter.Name = g.fw(-1614718455);
			parameter.Label = g.fw(-1614718337);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN2Duration));
			parameter.Name = g.fw(-1614718363);
			parameter.Label = g.fw(-1614718389);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN3Duration));
			parameter.Name = g.fw(-1614717519);
			parameter.Label = g.fw(-1614717529);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetArtifactDuration));
			parameter.Name = g.fw(-1614717555);
			parameter.Label = g.fw(-1614717463);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			// The percentage block starts here and repeats the stage order of the duration block
			// above.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetWakePercentage));
			parameter.Name = g.fw(-1614717483);
			parameter.Label = g.fw(-1614717633);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetActiveWakePercentage));
			parameter.Name = g.fw(-1614717671);
			parameter.Label = g.fw(-1614717575);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetParadoxicalPercentage));
			parameter.Name = g.fw(-1614717608);
			parameter.Label = g.fw(-1614717765);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetRemPercentage));
			parameter.Name = g.fw(-1614717798);
			parameter.Label = g.fw(-1614717819);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSlowWavePercentage));
			parameter.Name = g.fw(-1614717716);
			parameter.Label = g.fw(-1614717737);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSws1Percentage));
			parameter.Name = g.fw(-1614717890);
			parameter.Label = g.fw(-1614717928);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSws2Percentage));
			parameter.Name = g.fw(-1614717950);
			parameter.Label = g.fw(-1614717844);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN1Percentage));
			parameter.Name = g.fw(-1614717866);
			parameter.Label = g.fw(-1614716994);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN2Percentage));
			parameter.Name = g.fw(-1614717018);
			parameter.Label = g.fw(-1614717042);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN3Percentage));
			parameter.Name = g.fw(-1614716938);
			parameter.Label = g.fw(-1614716962);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetArtifactPercentage));
			parameter.Name = g.fw(-1614716986);
			parameter.Label = g.fw(-1614717148);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718785);
			parameters.Add(parameter);

			// The latency block starts here. Every latency getter passes TimeSpan.Zero as its
			// second argument.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSleepLatency));
			parameter.Name = g.fw(-1614717182);
			parameter.Label = g.fw(-1614717065);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSlowWaveLatency));
			parameter.Name = g.fw(-1614717089);
			parameter.Label = g.fw(-1614717115);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSws1Latency));
			parameter.Name = g.fw(-1614717278);
			parameter.Label = g.fw(-1614717301);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetSws2Latency));
			parameter.Name = g.fw(-1614717205);
			parameter.Label = g.fw(-1614717232);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetParadoxicalLatency));
			parameter.Name = g.fw(-1614717392);
			parameter.Label = g.fw(-1614717401);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			// Only the paradoxical and REM stages also get a from-onset variant. Each is
			// registered directly after its plain latency.
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetParadoxicalLatencyFromOnset));
			parameter.Name = g.fw(-1614717435);
			parameter.Label = g.fw(-1614717329);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			// The non-REM latency set holds N1, N2 and N3 only (see GetNonRemLatency).
			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetNonRemLatency));
			parameter.Name = g.fw(-1614717370);
			parameter.Label = g.fw(-1614720598);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN1Latency));
			parameter.Name = g.fw(-1614720632);
			parameter.Label = g.fw(-1614720513);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN2Latency));
			parameter.Name = g.fw(-1614720547);
			parameter.Label = g.fw(-1614720576);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetN3Latency));
			parameter.Name = g.fw(-1614720722);
			parameter.Label = g.fw(-1614720747);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetRemLatency));
			parameter.Name = g.fw(-1614720653);
			parameter.Label = g.fw(-1614720679);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);

			parameter = new DynamicParameter(new DynamicParameter.GetValueHandler(GetRemLatencyFromOnset));
			parameter.Name = g.fw(-1614720698);
			parameter.Label = g.fw(-1614720861);
			parameter.CategoryLabel = g.fw(-1614718010);
			parameter.Unit = g.fw(-1614718720);
			parameters.Add(parameter);
		}

		/// <summary>
		/// Narrows ActiveStatistics to the train type, then counts the train markers in that scope.
		/// ReportFormat.Count converts the integer count into the report value.
		/// </summary>
		private static object GetTrainCount(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			return ReportFormat.Count(statistics.Markers[FullTypes.Spikes.Train].Count);
		}

		private static object GetTrainTotalDuration(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			// Duration.Total is formatted as minutes here, while the mean, longest and shortest
			// getters below format their values as seconds.
			return ReportFormat.DurationMinutes(statistics.Markers[FullTypes.Spikes.Train].Duration.Total);
		}

		private static object GetTrainTimePercentage(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			// The numerator is the Time of the train-scoped statistics, not the Duration.Total of
			// the train markers used by GetTrainTotalDuration. The denominator is the Time of the
			// whole ActiveStatistics, combined through PercentageOf.
			return ReportFormat.PercentageCell(statistics.Time.PercentageOf(workspace.ActiveStatistics.Time));
		}

		private static object GetTrainMeanDuration(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			// Mean, longest and shortest all read the same Duration summary of the train markers
			// in the train-scoped statistics.
			return ReportFormat.DurationSeconds(statistics.Markers[FullTypes.Spikes.Train].Duration.Mean);
		}

		private static object GetTrainLongestDuration(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			return ReportFormat.DurationSeconds(statistics.Markers[FullTypes.Spikes.Train].Duration.Longest);
		}

		private static object GetTrainShortestDuration(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			return ReportFormat.DurationSeconds(statistics.Markers[FullTypes.Spikes.Train].Duration.Shortest);
		}

		/// <summary>
		/// Divides the spike marker count by the train marker count, both taken from the same
		/// train-scoped statistics.
		/// </summary>
		private static object GetSpikesPerTrain(IWorkspace workspace)
		{
			IStatistics statistics = workspace.ActiveStatistics[FullTypes.Spikes.Train];
			// Casting the spike count to double before dividing keeps the fraction: 7 spikes over
			// 2 trains gives 3.5, not 3. With zero trains the double division does not throw; it
			// yields NaN for zero spikes or positive infinity otherwise, and that value goes to
			// ReportFormat.Value.
			return ReportFormat.Value((double)statistics.Markers[FullTypes.Spikes.Spike].Count / statistics.Markers[FullTypes.Spikes.Train].Count);
		}

		/// <summary>
		/// Each sleep getter wraps the current ActiveStatistics in a new SleepStatistics on every
		/// call, so results follow whatever the workspace holds when the parameter is evaluated.
		/// </summary>
		private static object GetWakeDuration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			// Returns the TimeSpan's TotalMinutes unformatted, as a boxed double. For example, a
			// duration of 1 hour 30 minutes yields 90.0, and 45 seconds yields 0.75.
			return statistics.GetDuration(FullTypes.Sleep.Wake).TotalMinutes;
		}

		private static object GetActiveWakeDuration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.ActiveWake).TotalMinutes;
		}

		private static object GetParadoxicalDuration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.Paradoxical).TotalMinutes;
		}

		private static object GetRemDuration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.REM).TotalMinutes;
		}

		/// <summary>
		/// Slow-wave duration covers three stage types at once rather than one.
		/// </summary>
		private static object GetSlowWaveDuration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			// The cast on the first operand makes the | chain build an Expression covering SWS,
			// SWS1 and SWS2, which GetDuration receives as a single argument.
			return statistics.GetDuration((Expression)FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2).TotalMinutes;
		}

		private static object GetSws1Duration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.SWS1).TotalMinutes;
		}

		private static object GetSws2Duration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.SWS2).TotalMinutes;
		}

		private static object GetN1Duration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.N1).TotalMinutes;
		}

		private static object GetN2Duration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.N2).TotalMinutes;
		}

		private static object GetN3Duration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.N3).TotalMinutes;
		}

		private static object GetArtifactDuration(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetDuration(FullTypes.Sleep.Artifact).TotalMinutes;
		}

		/// <summary>
		/// Every percentage getter multiplies the result of GetTotalPercentage by 100 before
		/// returning it.
		/// </summary>
		private static object GetWakePercentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			// For example, a returned 0.25 is reported as 25, and 0.0 stays 0.
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.Wake);
		}

		private static object GetActiveWakePercentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.ActiveWake);
		}

		private static object GetParadoxicalPercentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.Paradoxical);
		}

		private static object GetRemPercentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.REM);
		}

		/// <summary>
		/// Uses the same SWS, SWS1 and SWS2 set as GetSlowWaveDuration, so the slow-wave duration
		/// and percentage describe the same stages.
		/// </summary>
		private static object GetSlowWavePercentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage((Expression)FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2);
		}

		private static object GetSws1Percentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.SWS1);
		}

		private static object GetSws2Percentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.SWS2);
		}

		private static object GetN1Percentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.N1);
		}

		private static object GetN2Percentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.N2);
		}

		private static object GetN3Percentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.N3);
		}

		private static object GetArtifactPercentage(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return 100d * statistics.GetTotalPercentage(FullTypes.Sleep.Artifact);
		}

		/// <summary>
		/// The sleep latency set holds every stage type named in this class except Wake, ActiveWake
		/// and Artifact.
		/// </summary>
		private static object GetSleepLatency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			// The set contains SWS, SWS1, SWS2, Paradoxical, N1, N2, N3 and REM, joined into one
			// Expression by the cast on the first operand. Adding a new stage type to sleep
			// latency means extending this chain.
			return statistics.GetLatencyDuration((Expression)FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2 | FullTypes.Sleep.Paradoxical | FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3 | FullTypes.Sleep.REM, TimeSpan.Zero).TotalMinutes;
		}

		/// <summary>
		/// Uses the same SWS, SWS1 and SWS2 set as GetSlowWaveDuration and GetSlowWavePercentage.
		/// </summary>
		private static object GetSlowWaveLatency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration((Expression)FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2, TimeSpan.Zero).TotalMinutes;
		}

		private static object GetSws1Latency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.SWS1, TimeSpan.Zero).TotalMinutes;
		}

		private static object GetSws2Latency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.SWS2, TimeSpan.Zero).TotalMinutes;
		}

		/// <summary>
		/// A single-stage latency: the Paradoxical type alone, with TimeSpan.Zero as the second
		/// argument like every other latency getter.
		/// </summary>
		private static object GetParadoxicalLatency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.Paradoxical, TimeSpan.Zero).TotalMinutes;
		}

		/// <summary>
		/// Differs from GetParadoxicalLatency only in calling GetLatencyFromOnsetDuration instead
		/// of GetLatencyDuration. The stage and the TimeSpan.Zero argument are the same.
		/// </summary>
		private static object GetParadoxicalLatencyFromOnset(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyFromOnsetDuration(FullTypes.Sleep.Paradoxical, TimeSpan.Zero).TotalMinutes;
		}

		/// <summary>
		/// The non-REM set is N1, N2 and N3. Unlike the sleep latency set, it leaves out the SWS
		/// stages and Paradoxical.
		/// </summary>
		private static object GetNonRemLatency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration((Expression)FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3, TimeSpan.Zero).TotalMinutes;
		}

		private static object GetN1Latency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.N1, TimeSpan.Zero).TotalMinutes;
		}

		private static object GetN2Latency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.N2, TimeSpan.Zero).TotalMinutes;
		}

		private static object GetN3Latency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.N3, TimeSpan.Zero).TotalMinutes;
		}

		/// <summary>
		/// The plain REM latency, which uses GetLatencyDuration like the other single-stage
		/// latencies.
		/// </summary>
		private static object GetRemLatency(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyDuration(FullTypes.Sleep.REM, TimeSpan.Zero).TotalMinutes;
		}

		/// <summary>
		/// Mirrors GetParadoxicalLatencyFromOnset for the REM stage, using
		/// GetLatencyFromOnsetDuration with TimeSpan.Zero.
		/// </summary>
		private static object GetRemLatencyFromOnset(IWorkspace workspace)
		{
			SleepStatistics statistics = new SleepStatistics(workspace.ActiveStatistics);
			return statistics.GetLatencyFromOnsetDuration(FullTypes.Sleep.REM, TimeSpan.Zero).TotalMinutes;
		}
	}
}
