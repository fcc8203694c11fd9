// Written from its callers: the signal ids the body-sleep settings ask for. Each is the name of
// KnownInputs entry for that signal (the RIP belts and the accelerometer axes).
namespace Lorvitor.BodySleepDetectorV1_2
{
	public static class KnownSignalIds
	{
		public const string RIP_Abdomen = "Abdomen";
		public const string RIP_Thorax = "Thorax";
		public const string Acceleration_X = "X";
		public const string Acceleration_Y = "Y";
		public const string Acceleration_Z = "Z";
	}
}
