/*
 * Holds a physical range and a digital range for a signal. The physical bounds can be changed
 * after construction, but the digital bounds cannot. No check is made that a minimum is below its
 * maximum.
 */
namespace BraneRix.DataEngine.EDFFileFormat
{
    public class EDFSignalLimits
    {
        private double _physicalMin;
        private double _physicalMax;
        private readonly int _digitalMin;
        private readonly int _digitalMax;

        public EDFSignalLimits(double physicalMin, double physicalMax, int digitalMin, int digitalMax)
        {
            PhysicalMin = physicalMin;
            PhysicalMax = physicalMax;
            _digitalMin = digitalMin;
            _digitalMax = digitalMax;
        }

        public double PhysicalMin
        {
            get { return _physicalMin; }
            set { _physicalMin = value; }
        }

        public double PhysicalMax
        {
            get { return _physicalMax; }
            set { _physicalMax = value; }
        }

        public int DigitalMin => _digitalMin;

        public int DigitalMax => _digitalMax;
    }
}
