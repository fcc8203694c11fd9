/*
 * Holds the thresholds for apnea and hypopnea scoring and linking. Drop ratios and duration limits
 * have private setters and are set through percentage and seconds properties, which convert values
 * on the way in and out. For example, setting HypopneaDropPercentage = 30 stores a ratio of 0.3,
 * and reading it back gives Math.Round(100 × 0.3) = 30. The other values, such as DesaturationDrop
 * and LowestSaturationValue, are stored exactly as given. Default builds a new, fully filled
 * instance on every access.
 */
using System;

namespace BraneRix.DetectorLibrary.Settings
{
    public class XpneaSettings
    {
        #region Initialization
        /// <summary>
        /// Leaves every value at zero or false; use Default for the standard set.
        /// </summary>
        public XpneaSettings()
        {
        }
        #endregion

        #region ApneaDropRatio
        private double apneaDropRatio;
        public double ApneaDropRatio
        {
            get { return apneaDropRatio; }
            private set { apneaDropRatio = value; }
        }
        #endregion
        
        #region HypopneaDropRatio
        private double hypopneaDropRatio;
        public double HypopneaDropRatio
        {
            get { return hypopneaDropRatio; }
            private set { hypopneaDropRatio = value; }
        }
        #endregion
        
        #region ShortestApneaHypopneaDuration
        private TimeSpan shortestApneaHypopneaDuration;
        public TimeSpan ShortestApneaHypopneaDuration
        {
            get { return shortestApneaHypopneaDuration; }
            private set { shortestApneaHypopneaDuration = value; }
        }
        #endregion
        
        #region LongestApneaHypopneaDuration
        private TimeSpan longestApneaHypopneaDuration;
        public TimeSpan LongestApneaHypopneaDuration
        {
            get { return longestApneaHypopneaDuration; }
            private set { longestApneaHypopneaDuration = value; }
        }
        #endregion
        
        #region ScoreHypopneasStandAlone
        private bool scoreHypopneasStandAlone;
        public bool ScoreHypopneasStandAlone
        {
            get { return scoreHypopneasStandAlone; }
            set { scoreHypopneasStandAlone = value; }
        }
        #endregion
        
        #region HypopneaDropRatioWhenSpO2Missing
        /// <summary>
        /// This value is set only through HypopneaDropPercentageStandAlone, and the defaults give
        /// 0.6.
        /// </summary>
        private double hypopneaDropRatioWhenSpO2Missing;
        public double HypopneaDropRatioWhenSpO2Missing
        {
            get { return hypopneaDropRatioWhenSpO2Missing; }
            private set { hypopneaDropRatioWhenSpO2Missing = value; }
        }
        #endregion
        
        #region LinkHypopneasToDesats
        private bool linkHypopneasToDesats;
        public bool LinkHypopneasToDesats
        {
            get { return linkHypopneasToDesats; }
            set { linkHypopneasToDesats = value; }
        }
        #endregion
        
        #region LinkHypopneasToArousals
        private bool linkHypopneasToArousals;
        public bool LinkHypopneasToArousals
        {
            get { return linkHypopneasToArousals; }
            set { linkHypopneasToArousals = value; }
        }
        #endregion

        #region DesaturationDrop
        private double desaturationDrop;
        public double DesaturationDrop
        {
            get { return desaturationDrop; }
            set { desaturationDrop = value; }
        }
        #endregion

        #region LowestSaturationValue
        private double lowestSaturationValue;
        public double LowestSaturationValue
        {
            get { return lowestSaturationValue; }
            set { lowestSaturationValue = value; }
        }
        #endregion

        #region ApneaDropPercentage
        /// <summary>
        /// Only whole percentages survive a round trip: setting 33.3 stores 0.333, which reads back
        /// as 33.
        /// </summary>
        public double ApneaDropPercentage
        {
            get { return XpneaSettings.RatioToPercentage(ApneaDropRatio); }
            set { ApneaDropRatio = PercentageToRatio(value); }
        }
        #endregion
        
        #region HypopneaDropPercentage
        public double HypopneaDropPercentage
        {
            get { return XpneaSettings.RatioToPercentage(HypopneaDropRatio); }
            set { HypopneaDropRatio = PercentageToRatio(value); }
        }
        #endregion

        #region HypopneaDropPercentageStandAlone
        public double HypopneaDropPercentageStandAlone
        {
            get { return XpneaSettings.RatioToPercentage(HypopneaDropRatioWhenSpO2Missing); }
            set { HypopneaDropRatioWhenSpO2Missing = PercentageToRatio(value); }
        }
        #endregion

        #region ShortestApneaHypopneaDurationSeconds
        /// <summary>
        /// Fractional seconds are kept, so 10.5 becomes a TimeSpan of 10.5 s and reads back as
        /// 10.5.
        /// </summary>
        public double ShortestApneaHypopneaDurationSeconds
        {
            get { return ShortestApneaHypopneaDuration.TotalSeconds; }
            set { ShortestApneaHypopneaDuration = TimeSpan.FromSeconds(value); }
        }
        #endregion
        
        #region LongestApneaHypopneaDurationSeconds
        public double LongestApneaHypopneaDurationSeconds
        {
            get { return LongestApneaHypopneaDuration.TotalSeconds; }
            set { LongestApneaHypopneaDuration = TimeSpan.FromSeconds(value); }
        }
        #endregion

        #region Default
        /// <summary>
        /// Because a new object is built on each access, changing the returned settings never
        /// alters the next Default. The drop percentages become ratios of 0.9, 0.3 and 0.6, and the
        /// durations become TimeSpans of 10 s and 120 s.
        /// </summary>
        public static XpneaSettings Default
        {
            get
            {
                XpneaSettings settings = new XpneaSettings();
                settings.ApneaDropPercentage = 90.0;
                settings.HypopneaDropPercentage = 30.0;
                settings.ShortestApneaHypopneaDurationSeconds = 10.0;
                settings.LongestApneaHypopneaDurationSeconds = 120.0;
                settings.LinkHypopneasToDesats = true;
                settings.LinkHypopneasToArousals = true;
                // Stored as given, not converted like the drop percentages.
                settings.DesaturationDrop = 3.0;
                settings.LowestSaturationValue = 50.0;
                settings.ScoreHypopneasStandAlone = false;
                settings.HypopneaDropPercentageStandAlone = 60.0;
                return settings;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Rounds to a whole number with Math.Round's default midpoint-to-even rule, so 0.125 gives
        /// 12, not 13. The rounding also hides binary error such as 100 × 0.3 = 30.000000000000004.
        /// </summary>
        private static double RatioToPercentage(double percent)
        {
            return Math.Round(100.0 * percent, 0);
        }

        /// <summary>
        /// There is no rounding or range check: 150 gives 1.5 and -10 gives -0.1.
        /// </summary>
        private double PercentageToRatio(double percent)
        {
            return percent / 100.0;
        }
        #endregion
    }
}
