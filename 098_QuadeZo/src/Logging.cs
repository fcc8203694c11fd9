/*
 * Holds only a log4net logger named after this class.
 */
using log4net;

internal sealed class Logging
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(Logging));
}
