/*
 * Turns stored per-epoch sleep stages into scored markers in one pass. For each run of epochs,
 * Process smooths the stage sequence, scales each confidence and scores a one-epoch marker. It
 * then reports itself done.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.PSGDetectors;
using System;
using System.Collections.Generic;

internal sealed class SleepStageMarkerPhase : AnalysisPhase
{
	// Scores the staged epochs.
	public override Expression ScoredMarkers { get { return FullTypes.Sleep.Wake | FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3 | FullTypes.Sleep.REM; } }
	private readonly SleepScoringDetectorSettings settings;
	private EpochStore epochStore;

	private double progress;

	private Dictionary<string, MarkerType> typeKeyByStageName = new Dictionary<string, MarkerType>();

	public SleepStageMarkerPhase(SleepScoringDetectorSettings settings, EpochStore result)
	{
		this.settings = settings;
		epochStore = result;
	}

	public override bool Initialize()
	{
		if (this.settings == null)
		{
			return false;
		}
		// Only these five stage names can be marked. A stage outside them makes the lookup in
		// AddStageMarker throw. Calling Initialize twice would throw on the duplicate keys.
		this.typeKeyByStageName.Add(StringResolver.DecryptString(-1696388527), FullTypes.Sleep.Wake);
		this.typeKeyByStageName.Add(StringResolver.DecryptString(-1696388503), FullTypes.Sleep.N1);
		this.typeKeyByStageName.Add(StringResolver.DecryptString(-1696388482), FullTypes.Sleep.N2);
		this.typeKeyByStageName.Add(StringResolver.DecryptString(-1696388489), FullTypes.Sleep.N3);
		this.typeKeyByStageName.Add(StringResolver.DecryptString(-1696388468), FullTypes.Sleep.REM);
		return true;
	}

	public override PhaseDuration Duration
	{
		get
		{
			return PhaseDuration.Unbounded;
		}
	}

	public override bool Process()
	{
		for (int i = 0; i < epochStore.StageRunCount(); i++)
		{
			SortedList<int, StageEntry> fileResult = epochStore.GetStageRun(i);
			if (fileResult.Count > 0)
			{
				this.CorrectStages(fileResult);
				this.AddStageMarkers(fileResult);
			}
		}
		// All work happens in this single call, so progress jumps straight to 1 and IsDone becomes
		// true.
		this.progress = 1.0;
		return false;
	}

	private void AddStageMarkers(SortedList<int, StageEntry> fileResult)
	{
		foreach (KeyValuePair<int, StageEntry> current in fileResult)
		{
			this.AddStageMarker(current.Key, current.Value.FinalStage, this.ScaleConfidence(current.Value.Confidense));
		}
	}

	/// <summary>
	/// Below 0.1 the value rises linearly from 0.4 to 0.75. For example, 0.05 gives 0.4 + 0.35 ×
	/// 0.5 = 0.575. At 0.1 the curve gives about 1 − 0.191 − 0.05 = 0.759, which is close to the
	/// linear end. For large inputs it approaches 1 − 0.0039 − 0.05 ≈ 0.946.
	/// </summary>
	private double ScaleConfidence(double confidence)
	{
		if (confidence < 0.1)
		{
			return 0.4 + 0.35 * confidence / 0.1;
		}
		return 1.0 - Math.Abs(-0.102184 * Math.Exp(-0.754753 * confidence + 0.720635) + 0.003913) - 0.05;
	}

	private void CorrectStages(SortedList<int, StageEntry> fileResult)
	{
		// Original stages are copied in the run's key order, so position i in the array lines up
		// with the i-th entry in both loops.
		string[] stages = new string[fileResult.Count];
		int index = 0;
		foreach (KeyValuePair<int, StageEntry> entry in fileResult)
		{
			stages[index] = entry.Value.OriginalStage;
			index++;
		}
		StageSequenceCorrector corrector = new StageSequenceCorrector();
		stages = corrector.Decode(stages);
		index = 0;
		foreach (KeyValuePair<int, StageEntry> entry in fileResult)
		{
			// Only entries below 2.8 confidence take the decoded stage. Entries at or above it
			// keep the FinalStage they already had. The decoded array is read by position, so it
			// must be at least as long as the run.
			if (entry.Value.Confidense < 2.8)
			{
				entry.Value.FinalStage = stages[index];
			}
			index++;
		}
	}

	private void AddStageMarker(int epoch, string stageName, double confidense)
	{
		MarkerType type = this.typeKeyByStageName[stageName];

		// The marker starts at the epoch's time and lasts exactly one EpochDuration.
		DateTime spot = epochStore.EpochTimeAt(epoch, settings.EpochDuration);

		Marker marker = new Marker(new Period(spot, settings.EpochDuration), type);
		marker.Properties.Add(StringResolver.DecryptString(-1696388476), Strings.Confidence, confidense.ToString(StringResolver.DecryptString(-1696388459)));
		base.ScoreMarker(marker);
	}

	public override void Finalizing()
	{
	}

	public override double Progress
	{
		get
		{
			return this.progress;
		}
	}

	public override bool IsDone
	{
		get
		{
			return this.progress >= 1.0;
		}
	}
}
