namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Hypnodensity percentage chart defition.
    /// </summary>
    public static class HypnodensityChart
    {
    }
}
