/*
 * Holds one ADC channel's scale, signal type, label, offset and unit, set once in the constructor
 * and read-only outside the class.
 */
namespace QuadeZo.QuadeZo.C1.Adc
{
    public class ADCConfigModel
    {
        public ADCConfigModel(double scale, string signaltype, string label, double offset, string unit)
        {
            this.scale = scale;
            this.signaltype = signaltype;
            this.label = label;
            this.offset = offset;
            this.unit = unit;
        }

        public double scale { get; private set; }
        public string signaltype { get; private set; }
        public string label { get; private set; }
        public double offset { get; private set; }
        public string unit { get; private set; }
    }
}
