namespace Lorvitor.ChartingLib
{
    /// <summary>
    /// Hypnogram chart definition.
    /// </summary>
    public static class HypnogramChart
    {
    }
}
