namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public class GarrezoConstants
    {
        public GarrezoConstants()
        { }

        /// <summary>
        /// Entry n is 10 to the power of -n, for n from 0 to 5.
        /// </summary>
        internal static float[] divis = new float[] { 1, 0.1f, 0.01f, 0.001f, 0.0001f, 0.00001f };
    }
}
