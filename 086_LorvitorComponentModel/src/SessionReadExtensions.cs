namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Written for this build: the two-argument read that 123's respiratory-rate and set-pressure signals call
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
