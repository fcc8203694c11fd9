using System;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
	/// <summary>
	/// Describes a paradoxical breathing detector, which finds paradoxical breathing signals from given input to prodcues
  /// paradoxical breathing markers.
	/// </summary>
	public class ParadoxicalBreathingDetector : DetectorBase<ParadoxicalBreathingDetectorSettings>, IDisposable
	{
    /// <summary>
    /// Initializes a new instance of the <see cref="ParadoxicalBreathingDetector"/> class.
    /// </summary>
    public ParadoxicalBreathingDetector()
		{
		}

    /// <summary>
    /// Performs any work needed when disposing.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Performs work needed to initialize the detector, including creating processing phases.
    /// </summary>
    protected override void Initialize()
    {
      // The detector fails only when every input fails; a single failing input is tolerated.
      FailCondition = FailCondition.WhenAllInputsFail;

      // The phase receives the settings object itself, so it must be added after Settings is
      // available.
      AddPhase(new ParadoxicalBreathingPhase(Settings));
    }
	}
}
