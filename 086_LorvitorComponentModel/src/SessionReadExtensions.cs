namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Written from its callers: the two-argument read that the respiratory-rate and set-pressure signals call
    /// (reads with no options).
    /// </summary>
    public static class SessionReadExtensions
    {
        public static double[] ReadSamples(this ISession session, long index, long length)
        {
            return session.ReadSamples(index, length, ReadOptions.None);
        }
    }
}
