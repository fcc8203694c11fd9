/*
 * Holds the thresholds for desaturation detection: the minimum drop, the lowest saturation value,
 * the longest plateau duration and the shortest desaturation duration. All of them stay settable
 * after construction.
 */
namespace BraneRix.DetectorLibrary.Phases
{
    public class DesaturationSettings
    {
        /// <summary>
        /// Fills in DefaultLowestSaturationValue (50), a longest plateau duration of 45 and a
        /// shortest desaturation duration of 3.
        /// </summary>
        public DesaturationSettings(double minimumDrop) :
            this(minimumDrop, DefaultLowestSaturationValue, 45, 3)
        {
        }

        public DesaturationSettings(double minimumFall, double lowestSaturationValue, double longestPlateauDuration, double shortestDesatDuration)
        {
            MinimumDrop = minimumFall;
            LowestSaturationValue = lowestSaturationValue;
            LongestPlateauDuration = longestPlateauDuration;
            ShortestDesaturationDuration = shortestDesatDuration;
        }

        public double MinimumDrop { get; set; }

        public double LongestPlateauDuration { get; set; }

        public double ShortestDesaturationDuration { get; set; }

        public double LowestSaturationValue { get; set; }

        public const double DefaultLowestSaturationValue = 50;
    }
}
