/*
 * Bundles what one recording upload needs: the medical record, the server path, the local
 * recording path and the delegate that performs the upload.
 */
using System;
using System.Threading.Tasks;

namespace Lorvitor.ComponentModel.Cloud
{
    public class UploadRecordingArgs
    {
        public string MedicalRecord { get; }
        public string ServerPath { get; }
        public string LocalRecordingPath { get; }
        /// <summary>
        /// The delegate takes a string and an IProgress&lt;double&gt; for progress reports, and its
        /// task completes with a bool result.
        /// </summary>
        public Func<string, IProgress<double>, Task<bool>> UploadFunction { get; }

        public UploadRecordingArgs(string medicalRecord, string serverPath, string localRecordingPath, Func<string, IProgress<double>, Task<bool>> uploadFunction)
        {
            MedicalRecord = medicalRecord;
            ServerPath = serverPath;
            LocalRecordingPath = localRecordingPath;
            UploadFunction = uploadFunction;
        }
    }
}
