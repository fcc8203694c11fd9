#region

using System;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.LargeAnimals.Analysis;
using BraneRix.Licensing;

#endregion

/// <summary>
/// Analysis plugin that implements the Large Animal Sleep algorithm. This class cannot be inherited.
/// </summary>
[LicenseProvider(typeof (BasicLicenseProvider))]
[PluginComponentAttribute(typeof (LargeAnimalSleepDetectorPlugin))]
internal sealed class SleepDetector : DetectorBase<LargeAnimalSleepDetectorSettings>, IDisposable
{
	private License _license;

	/// <summary>
	/// Initializes the analysis
	/// </summary>
	public SleepDetector()
	{
		// Required to ensure Component Libraries knows about the valid license used
		_license = LicenseManager.Validate(typeof (SleepDetector), this);
	}

	/// <summary>
	/// Initializes the analysis phases
	/// </summary>
	protected override void Initialize()
	{
		// All four phases share this one state object, so whatever an earlier phase stores there
		// is what a later phase reads.
		var globalState = new SleepRecording();

		// The order of the phases matters: the statistics phase builds its reference levels from
		// the epochs already held in the shared state, so it must run after the phase that adds
		// them.
		AddPhase(new PowerbandAnalysisPhase(Settings, globalState));
		AddPhase(new StatisticsPhase(Settings, globalState));
		AddPhase(new SleepStaging(Settings, globalState));
		AddPhase(new SleepScoringPhase(Settings, globalState));
	}

	#region IDiposable interface

	/// <summary>
	/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
	/// </summary>
	public void Dispose()
	{
		// Clearing the field turns a second Dispose call into a no-op.
		if (_license != null)
		{
			_license.Dispose();
			_license = null;
		}
	}

	#endregion
}
