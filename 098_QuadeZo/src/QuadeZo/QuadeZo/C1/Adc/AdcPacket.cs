/*
 * One decoded ADC frame: a sequence counter plus one sample per channel.
 */
namespace QuadeZo.QuadeZo.C1.Adc
{
    public class AdcPacket
    {
        public AdcPacket(long counter, short[] data)
        {
            this.Counter = counter;
            this.Data = data;
        }

        public long Counter { get; set; }
        public short[] Data { get; set; }
    }
}
