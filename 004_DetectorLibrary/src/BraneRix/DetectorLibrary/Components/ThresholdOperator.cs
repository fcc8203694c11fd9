/*
 * Lists four comparison kinds for testing a value against a threshold.
 */
namespace BraneRix.DetectorLibrary.Components {
	public enum ThresholdOperator {
		Greater,
		GreaterOrEqual,
		Less,
		LessOrEqual
	}
}
