// Written from its callers: WeightedDifferenceSession's Correction (the class is partial).
// From its caller: the K calibration sample scales the weighted belt derivative; with no K (0, as the caller
// passes when K has no data) or an unusable K the derivative is kept as it is.
internal sealed partial class WeightedDifferenceSession
{
    private double Correction(double k)
    {
        return k > 0 && !double.IsInfinity(k) ? k : 1.0;
    }
}
