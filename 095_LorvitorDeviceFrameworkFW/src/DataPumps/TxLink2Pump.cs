/*
 * Connects to a flow generator at the configured IP address and turns what it sends into JSON
 * packages for the Dispatcher. It can also queue the raw bytes for a dump file. Start launches up
 * to three threads. ReceiveData publishes device and channel info, subscribes the expected
 * channels and keeps the settings observer alive. SendSignals runs the signal stream through
 * ParseBytes, which refreshes the last-data timestamp. Dump writes queued bytes in batches. All of
 * them share one CancellationTokenSource: Stop, Dispose and CheckConnection cancel it, and Start
 * replaces it once cancelled. CheckConnection raises ConnectionLost after five seconds without
 * signal data.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using QuadeZo.ResMedTxLink2Communication;
using Lorvitor.DeviceFrameworkCore;
using Lorvitor.DeviceFrameworkFW.Models;
using Newtonsoft.Json;
using Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface;
using BraneRix.Data.Sqlite;

namespace Lorvitor.DeviceFrameworkFW.DataPumps
{
	public class TxLink2Pump : IDataPump
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(TxLink2Pump));

		private readonly int _deviceInstanceId;
		private readonly string _ipAddress;

		private CancellationTokenSource _cancellationTokenSource = new();

		private EventHandler<OnlinePumpConnectionLostEventArgs>? _connectionLost;

		private Thread? _receiveDataThread;
		private Thread? _sendSignalsThread;
		private bool _startedDataRead;
		private bool _startedSignalRead;
		/// <summary>
		/// Stays null until the first signal packet arrives, so CheckConnection does nothing before
		/// the stream starts.
		/// </summary>
		private DateTime? _connectionTimeoutTime;

		// Data dump
		private Thread? _dataDumperThread;
		private readonly ConcurrentQueue<DumpData> _dumpQueue = new();
		private IData _dump;
		/// <summary>
		/// The dumper writes only once more than this many entries are queued.
		/// </summary>
		private const int _maxDumpRows = 100;

		public TxLink2Pump(int deviceInstanceId, TxLink2Config config)
		{
			_deviceInstanceId = deviceInstanceId;
			_ipAddress = config.IpAddress;
		}

		public event EventHandler<OnlinePumpConnectionLostEventArgs> ConnectionLost
		{
			add => _connectionLost += value;
			remove => _connectionLost -= value;
		}

		public int DeviceInstanceId => _deviceInstanceId;

		public Dispatcher Dispatcher { get; set; } = default!;

		public TimeSpan DataTimeout { get; set; }

		public TimeSpan DataStreamNotStartedTimeout { get; set; }

		public void Start()
		{
			// A cancelled source cannot be reset, so a restart after Stop needs a fresh one, or
			// every loop would exit at once.
			if (_cancellationTokenSource.IsCancellationRequested)
			{
				_cancellationTokenSource = new CancellationTokenSource();
			}

			// Start data dumper
			if (Constants.Settings.DumpData)
			{
				// The file name carries the start time, so each Start with dumping enabled opens a
				// new file.
				string dataRecordingPath1 = Path.Combine(PathInfo.RecordingPath, "TxLink2" + DeviceClock.Now.ToString("yyyy-MM-dd-HHmmss") + ".dat");
				Log.InfoFormat("Starting pump data dumper. File path: {0}", dataRecordingPath1);
				_dump = DefaultData.Create(dataRecordingPath1);
				_dataDumperThread = new Thread(Dump);
				_dataDumperThread.Start();
			}

			// A thread is created only when none is alive, so repeated Start calls do not run two
			// readers at once.
			if (_receiveDataThread == null || !_receiveDataThread.IsAlive)
			{
				_receiveDataThread = new Thread(ReceiveData);
				_receiveDataThread.Start();
			}

			if (_sendSignalsThread == null || !_sendSignalsThread.IsAlive)
			{
				_sendSignalsThread = new Thread(SendSignals);
				_sendSignalsThread.Start();
			}
		}

		private async void ReceiveData()
		{
			const int pollDelayMs = 10;

			// Guards against a second run on the same instance; the flag is reset when the read
			// ends, so a restarted thread reads data again.
			if (_startedDataRead) return;
			_startedDataRead = true;

			// The observer is disposed when the method ends, on success, error or cancellation
			// alike.
			using var infoObserver = new TxLink2ChannelInfoObserver(_ipAddress,
				ParseInfoBytesAsync,
				_cancellationTokenSource);
			try
			{
				var manufInfo = await ResMedTxLink2Communication.GetFlowGeneratorInformation(_ipAddress, _cancellationTokenSource.Token);

				var manufInfoPackage = new JsonSerializedPackage(DeviceInstanceId, manufInfo, "DeviceInfo", DeviceClock.Now);
				Dispatcher.Dispatch(manufInfoPackage);
				TxLink2FlowGeneratorInfoResponse? info = JsonConvert.DeserializeObject<TxLink2FlowGeneratorInfoResponse>(Encoding.UTF8.GetString(manufInfo));
				// An error in the device info response counts as a lost connection, and the read
				// stops; the finally block still clears the started flag.
				if (info?.Error != null)
				{
					SetConnectionLost();
					return;
				}

				// The expected channels are subscribed before the observer connects and asks for
				// channel info.
				await ResMedTxLink2Communication.SetSignals(_ipAddress, BraneRix.DataEngine.DeviceSupport.LorvitorDeviceConstants.TxLink2ChannelIDs.ExpectedChannelIDs, _cancellationTokenSource.Token);

				await infoObserver.ConnectAsync(_cancellationTokenSource.Token);

				var flowGeneratorInfoBytes = await infoObserver.GetChannelInfoBytesAsync(_cancellationTokenSource.Token);

				var flowGeneratorInfoPackage = new JsonSerializedPackage(DeviceInstanceId, flowGeneratorInfoBytes, "ChannelInfo", DeviceClock.Now);
				Dispatcher.Dispatch(flowGeneratorInfoPackage);
				Dispatch(flowGeneratorInfoBytes, $@"{(int)StreamSource.Controller}-TxLink2FlowGeneratorInformation");

				infoObserver.StartSettingsProfilePolling();

				// On cancellation this loop exits normally, so StopAsync in the catch below runs
				// only when an awaited call above throws on cancellation.
				while (!_cancellationTokenSource.Token.IsCancellationRequested)
				{
					await Task.Delay(pollDelayMs);
				}
			}
			catch (OperationCanceledException)
			{
				await infoObserver.StopAsync(CancellationToken.None);
			}
			catch (Exception e)
			{
				Log.Error("Receive data Error", e);
			}
			finally
			{
				_startedDataRead = false;
			}
		}

		/// <summary>
		/// Callback for settings profile bytes from the observer; the work is synchronous, so it
		/// returns an already completed task.
		/// </summary>
		private Task ParseInfoBytesAsync(byte[] bytes)
		{
			const string packageName = "TxLink2Inf";
			var package = new JsonSerializedPackage(DeviceInstanceId, bytes, "SettingsProfile", DeviceClock.Now);
			Dispatcher.Dispatch(package);
			Dispatch(bytes, $@"{(int)StreamSource.Controller}-{packageName}");
			return Task.CompletedTask;
		}

		private async void SendSignals()
		{
			if (_startedSignalRead) return;
			_startedSignalRead = true;

			using (var tempStreamReceiver = new TxLink2SignalDataObserver(_ipAddress))
			{
				try
				{
					// Each chunk from the stream goes through Dispatch(byte[]) into ParseBytes.
					await tempStreamReceiver.Start(Dispatch, _cancellationTokenSource.Token);
				}
				catch (OperationCanceledException)
				{
					// Cancellation requested.
					var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(5));
					// The shared token is already cancelled here, so clearing the subscription
					// with an empty channel list gets its own five-second token.
					try
					{
						await ResMedTxLink2Communication.SetSignals(_ipAddress, new string[] { }, cancellationTokenSource.Token);
					}
					catch (Exception e)
					{
						Log.Error("Send Error", e);
					}
				}
				catch (Exception e)
				{
					Log.Error("Send Error", e);
				}
			}

			_startedSignalRead = false;

			// Raised only when the stream ends without cancellation; a stop or a timeout already
			// handled by CheckConnection does not report connection lost here.
			if (!_cancellationTokenSource.IsCancellationRequested)
			{
				_connectionLost?.Invoke(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
			}
		}

		private void ParseBytes(byte[] bytes)
		{
			var package = new JsonSerializedPackage(DeviceInstanceId, bytes, "SignalData", DeviceClock.Now);
			Dispatcher.Dispatch(package);
			Dispatch(bytes, $@"{(int)StreamSource.Controller}-TxLink2Signals");

			// This timestamp is the one CheckConnection compares against, so any signal packet
			// counts as proof the link is alive.
			_connectionTimeoutTime = DateTime.UtcNow;
		}

		public void Stop()
		{
			_cancellationTokenSource.Cancel();
		}

		public void Write(byte[] data)
		{ }

		/// <summary>
		/// Checks connection timestamp to determine if connection is lost.
		/// </summary>
		public void CheckConnection()
		{
			// Example: last data at t, check at t+3 s returns early; check at t+6 s treats the
			// link as lost.
			if (!_connectionTimeoutTime.HasValue ||
				(DateTime.UtcNow - _connectionTimeoutTime.Value) < TimeSpan.FromSeconds(5.0))
			{
				return;
			}

			// Connection lost. Cancel tasks that may be stuck.
			_connectionTimeoutTime = null;
			// Clearing the timestamp first makes the event fire once, until new data sets it
			// again.
			_cancellationTokenSource.Cancel();
			SetConnectionLost();
		}

		/// <summary>
		/// Invokes connection lost event to attempt to restart pump stack.
		/// </summary>
		public void SetConnectionLost()
		{
			_connectionLost?.Invoke(this, new OnlinePumpConnectionLostEventArgs(DeviceInstanceId));
		}

		public void Dispose()
		{
			Stop();
			((IDisposable)_dump)?.Dispose();
		}

		// Data dumpers
		private void Dispatch(byte[] data, string type)
		{
			// With dumping off, nothing is queued and the dumper thread is never started.
			if (!Constants.Settings.DumpData) return;

			var d = new DumpData()
			{
				Timestamp = DeviceClock.Now,
				Data = data,
				Type = type
			};

			_dumpQueue.Enqueue(d);
		}

		private void Dump()
		{
			try
			{
				while (!_cancellationTokenSource.Token.IsCancellationRequested)
				{
					// For example, 101 queued entries trigger a batch of all 101; 100 or fewer
					// wait for the next pass, 200 ms later.
					if (_dumpQueue.Count > _maxDumpRows)
					{
						// The count is a snapshot; entries added during the batch wait for a later
						// pass.
						ProcessDumper(_dumpQueue.Count);
					}
					Thread.Sleep(200);
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				Log.Info("Dump is aborting...");
			}
			catch (Exception e)
			{
				Log.Error("Error when recording dump", e);
			}
		}

		private void ProcessDumper(int max)
		{
			int numberToRead = 0;
			var dataList = new List<DumpData>();
			// The loop is bounded by the snapshot and stops early if another reader has emptied
			// the queue.
			for (int i = 0; i < max; i++)
			{
				if (_dumpQueue.IsEmpty)
					break;

				if (_dumpQueue.TryDequeue(out DumpData? d))
				{
					dataList.Add(d);
					numberToRead++;
				}
			}

			_dump.Write(dataList);
			Log.DebugFormat("Wrote {0} packets to dump data.", numberToRead);
		}

		/// <summary>
		/// Adapter handed to the signal stream observer; it routes each chunk to ParseBytes,
		/// separately from the two-argument overload that queues dump data.
		/// </summary>
		private void Dispatch(byte[] data)
		{
			ParseBytes(data);
		}
	}
}
