using System;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel.Cloud
{
    /// <summary>
    /// Describes one cloud operation shown in a progress bar, with status labels for running,
    /// success and failure.
    /// </summary>
    public interface ILorvitorCloudProgressBarArgs
    {
        /// <summary>
        /// A task wrapping the call to execute
        /// </summary>
        Task<bool> ProgressTask { get; }

        /// <summary>
        /// Concrete Progress&lt;double&gt;, so reports are raised through its ProgressChanged
        /// event.
        /// </summary>
        Progress<double> Progress { get; }

        string MrNumber { get; }

        string SuccessfulStatusLabel { get; }

        string RunningStatusLabel { get; }

        string FailedStatusLabel { get; }
    }
}
