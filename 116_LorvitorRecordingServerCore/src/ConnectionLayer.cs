/*
 * Adapts a RecordingServerConnection to IConnectionLayer by forwarding each call to the one
 * connection given at construction. The scoring summary is narrowed to two fields, and the upload
 * path first asks the server whether the recording is already there.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ComponentModel.Mode;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Lorvitor.RecordingServerCore
{
	public class ConnectionLayer : IConnectionLayer
	{
		private static readonly ILog _logger = LogManager.GetLogger("ConnectionLayer");
		private readonly RecordingServerConnection _connection;

		public ConnectionLayer(RecordingServerConnection connection)
		{
			_connection = connection;
		}

		public string ServerPath => _connection.ServerPath;
		public bool ScoringIsFinalized => _connection.ScoringIsFinalized;

		public void NotifyCloudInformationUpdate(ICloudInformationEventArgs info)
			=> _connection.InvokeCloudInformationUpdate(info);

		public async Task FinalizeScoring(IEnumerable<ReportMetaData> metaData)
		{
			await _connection.FinalizeScoring(metaData);
		}

		/// <summary>
		/// Only the finalized flag and the summary lines are kept from the six values the
		/// connection returns.
		/// </summary>
		public async Task<Tuple<bool, IEnumerable<string>>> GetScoringSummary()
		{
			var (scoringIsFinalized, scoringSummaryList, _, _, _, _) = await _connection.GetScoringSummary();
			return new Tuple<bool, IEnumerable<string>>(scoringIsFinalized, scoringSummaryList);
		}

		/// <summary>
		/// An already-uploaded recording gets a function that reports success at once without
		/// uploading. If the check throws, the error is logged and the real upload method is
		/// returned, so a failed check leads to an upload attempt.
		/// </summary>
		public async Task<Func<string, IProgress<double>, Task<bool>>> GetUploadFunction()
		{
			try
			{
				if (await _connection.HasRecordingBeenUploadedAsync())
				{
					return (_, __) => Task.FromResult(true);
				}
			}
			catch (Exception exception)
			{
				_logger.Error("Exception caught when checking if recording has been uploaded", exception);
			}

			return _connection.UploadRecordingAsync;
		}

		public Task GetNotifyOnlineRecordingInStandByTask() => _connection.NotifyOnlineRecordingModeChanged(OnlineRecordingMode.StandBy, string.Empty);

		public Task GetNotifyOnlineRecordingClosedTask() => _connection.NotifyOnlineRecordingClosed();
	}
}
