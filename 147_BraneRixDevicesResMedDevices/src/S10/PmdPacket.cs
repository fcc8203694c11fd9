/*
 * Holds one S10 PMD sample: a counter, mask pressure, flow and an optional leak, tagged with the
 * data descriptor.
 */
namespace BraneRix.Devices.ResMedDevices.S10
{
    public class PmdPacket : Packet
    {

        public readonly int counter;
        public readonly double maskPressure;
        public readonly double flow;
        public readonly double leak;

        public PmdPacket(int packageId, int counter, double maskPressure, double flow, double leak) : base(packageId, Constants.DESCRIPTOR_DATA, Packet.ResmedS10Subdescriptor.PMD)
        {
            this.counter = counter;
            this.maskPressure = maskPressure;
            this.flow = flow;
            this.leak = leak;
        }

        /// <summary>
        /// This overload has no leak value, so it stores NaN; hasLeak reports that as absent.
        /// </summary>
        public PmdPacket(int packageId, int counter, double maskPressure, double flow) : this(packageId, counter, maskPressure, flow, double.NaN)
        {
        }


        public bool hasLeak()
        {
            return !double.IsNaN(leak);
        }

        /// <summary>
        /// A missing leak prints as NaN.
        /// </summary>
        public override string ToString()
        {
            return string.Format("PMD, count: {0}; pressure: {1:0.##}; flow: {2:0.##}; leak: {3:0.##}",
                this.counter, this.maskPressure, this.flow, this.leak);
        }
    }
}
