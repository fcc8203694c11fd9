// Written from its callers: what a control measurement ('sentec_sdm' line, its twelfth field) targets.
internal sealed partial class MeasurementData
{
    public enum MeasurementTarget { None, PCO2, SpO2, PR }
}
