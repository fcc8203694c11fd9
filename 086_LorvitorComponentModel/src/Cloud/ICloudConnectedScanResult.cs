using System.Threading.Tasks;

namespace Lorvitor.ComponentModel.Cloud
{
	/// <summary>
	/// IsDataReady can complete while signals are still downloading, because partial data is enough
	/// to analyse. An interrupted download leaves SignalDownloadTask cancelled, so awaiting it
	/// throws rather than returning false.
	/// </summary>
	public interface ICloudConnectedScanResult : IScanResult
	{
		IRecordingDataWrapper CreateDataWrapper();

		/// <summary>
		/// Represents the progress of downloading all the signals in the recording
		/// </summary>
		public System.IProgress<double> SignalDownloadProgress { get; }

		/// <summary>
		/// This task should never finish if signal downloading is interupted. 
		/// If interupted the task should be cancelled.
		/// </summary>
		public Task<bool> SignalDownloadTask { get; }

		/// <summary>
		/// Returns the current status of the video channel download
		/// </summary>
		public VideoDownloadStatus VideoDownloadStatus { get; }

		/// <summary>
		/// Task that returns after the recording is at least partially ready (and thus can be analysed)
		/// </summary>
		public Task<bool> IsDataReady { get; }

		/// <summary>
		/// Task that returns after the recording setup is complete
		/// </summary>
		public Task<bool> IsSetupComplete { get; }
	}
}
