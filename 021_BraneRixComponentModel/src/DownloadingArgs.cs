/*
 * Event-argument type that adds no data or behaviour to EventArgs.
 */
namespace BraneRix.ComponentModel
{
    public class DownloadingArgs : System.EventArgs
    {
        public DownloadingArgs()
        {
        }
    }
}
