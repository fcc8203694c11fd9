/*
 * Declares a cloud connection contract: server path, information updates, scoring finalization and
 * summary, an upload delegate and online recording tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel.Cloud
{
    public interface IConnectionLayer
    {
        string ServerPath { get; }
        void NotifyCloudInformationUpdate(ICloudInformationEventArgs info);

        bool ScoringIsFinalized { get; }
        Task FinalizeScoring(IEnumerable<ReportMetaData> metaData);
        Task<Tuple<bool, IEnumerable<string>>> GetScoringSummary();

        /// <summary>
        /// The returned delegate takes a string and a progress reporter and yields a bool result
        /// asynchronously.
        /// </summary>
        Task<Func<string, IProgress<double>, Task<bool>>> GetUploadFunction();

        Task GetNotifyOnlineRecordingInStandByTask();
        Task GetNotifyOnlineRecordingClosedTask();
    }
}
