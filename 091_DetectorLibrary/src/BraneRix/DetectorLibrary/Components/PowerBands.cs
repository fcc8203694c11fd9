/*
 * Maps each named power band to a fixed integer index, 0 through 12.
 */
namespace BraneRix.DetectorLibrary.Components
{
    public static class PowerBands
    {
        public static int Delta = 0;
        public static int Delta1 = 1;
        public static int Delta2 = 2;
        public static int Theta = 3;
        public static int Theta1 = 4;
        public static int Theta2 = 5;
        public static int Alpha = 6;
        public static int Sigma = 7;
        public static int Sigma1 = 8;
        public static int Sigma2 = 9;
        public static int Beta = 10;
        public static int Gamma = 11;
        /// <summary>
        /// All takes the index after the last single band.
        /// </summary>
        public static int All = 12;
    }
}
