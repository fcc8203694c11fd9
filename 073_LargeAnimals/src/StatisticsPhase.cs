#region

using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.LargeAnimals.Analysis;

#endregion

/// <summary>
/// Phase two of the Sleep/Wake detection algorithm. This class cannot be inherited.
/// Prepares a trending of the EMG signal amplitude to establish a global statistics 
/// that will be used in the following phase to detect Sleep episodes. 
/// </summary>
internal sealed class StatisticsPhase : AnalysisPhase
{
	// Builds the reference levels from the shared recording; scores nothing.
	public override Expression ScoredMarkers { get { return null; } }
	#region Fields

	private LargeAnimalSleepDetectorSettings _settings;
	private SleepRecording _globalState;

	// Working variables
	private int _epochIndex;

	#endregion

	#region Construction and Initialization

	public StatisticsPhase(LargeAnimalSleepDetectorSettings settings,
																				SleepRecording globalState)
	{
		_settings = settings;
		_globalState = globalState;
		_epochIndex = 0;
	}

	#endregion

	#region Methods

	/// <inheritdoc/>
	public override PhaseDuration Duration
	{
		get { return PhaseDuration.Long; }
	}

	/// <inheritdoc/>
	public override bool Initialize()
	{
		if (_settings == null)
		{
			return false;
		}
		return true;
	}

	/// <inheritdoc/>
	public override bool Process()
	{
		// Each Process call computes one reference level, so the work spans exactly three calls.
		// The counter counts these steps, not epochs.
		switch (_epochIndex)
		{
			case 0:
				_globalState.SetBaselineValue(_globalState.ComputeSumMean());
				break;
			case 1:
				// The activity value is taken from the upper amplitude range, and the threshold
				// value from the lower absolute delta range.
				_globalState.SetActivityValue(_globalState.ComputeUpperMean());
				break;
			case 2:
				_globalState.SetThresholdValue(_globalState.ComputeLowerMean());
				break;
		}
		_epochIndex++;
		// Returns true after the first two calls and false once the third level is stored.
		return !IsDone;
	}

	#endregion

	#region Properties

	/// <inheritdoc/>
	public override double Progress
	{
		// Progress moves through 0, 1/3, 2/3 and 1, in step with IsDone.
		get { return ((double) _epochIndex)/3; }
	}

	/// <inheritdoc/>
	public override bool IsDone
	{
		get { return _epochIndex == 3; }
	}

	#endregion

	/// <summary>
	/// Override this method to handle finalization tasks
	/// </summary>
	public override void Finalizing()
	{
	}
}
