/*
 * Holds the four desaturation thresholds as plain settable values with no checks. The one-argument
 * constructor fills the rest with defaults: a lowest saturation of 50, and the locator's 45 s
 * plateau and 3 s shortest-duration values.
 */
namespace BraneRix.DetectorLibrary.Components
{
    public class DesaturationSettings
    {
        public const double DefaultLowestSaturationValue = 50;

        private double _minimumDrop;
        private double _longestPlateauDuration;
        private double _shortestDesaturationDuration;
        private double _lowestSaturationValue;

        public DesaturationSettings(double minimumDrop)
            : this(minimumDrop,
                DefaultLowestSaturationValue,
                DesaturationLocator.DefaultLongestPlateauDuration,
                DesaturationLocator.DefaultShortestDesaturationDuration)
        {
        }

        /// <summary>
        /// The arguments go, in order, to MinimumDrop, LowestSaturationValue,
        /// LongestPlateauDuration and ShortestDesaturationDuration.
        /// </summary>
        public DesaturationSettings(double minimumFall, double lowestSaturationValue, double longestPlateauDuration,
            double shortestDesatDuration)
        {
            MinimumDrop = minimumFall;
            LowestSaturationValue = lowestSaturationValue;
            LongestPlateauDuration = longestPlateauDuration;
            ShortestDesaturationDuration = shortestDesatDuration;
        }

        public double MinimumDrop
        {
            get { return _minimumDrop; }
            set { _minimumDrop = value; }
        }

        public double LongestPlateauDuration
        {
            get { return _longestPlateauDuration; }
            set { _longestPlateauDuration = value; }
        }

        public double ShortestDesaturationDuration
        {
            get { return _shortestDesaturationDuration; }
            set { _shortestDesaturationDuration = value; }
        }

        public double LowestSaturationValue
        {
            get { return _lowestSaturationValue; }
            set { _lowestSaturationValue = value; }
        }
    }
}
