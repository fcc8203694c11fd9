using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes a position detector, which finds position signals from a specified primary signal to
  /// produce position markers.
  /// </summary>
  public class PositionDetector : DetectorBase<PositionDetectorSettings>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PositionDetector"/> class.
    /// </summary>
    public PositionDetector()
    {
    }

    /// <summary>
    /// Performs work needed to initialize the detector, including creating processing phases.
    /// </summary>
    protected override void Initialize()
    {
      // Only a single phase is added. FailCondition is left at the base class value.
      AddPhase(new PositionDetectionPhase(Settings));
    }
  }
}
