/*
 * Queues commands for a connected device and sends them one at a time from a background thread,
 * while forwarding the inner command handler's events to subscribers. Public methods build packet
 * commands and add them to a blocking queue. The worker loop in ProcessCommands takes a command
 * only when the handler is authenticated and not awaiting a reply, then passes it to the handler.
 * Packets the handler raises through SendPacketToDevice come back out as SendCommand.
 * GetDeviceLocalTime and HandleLocalTimePacket measure round trips to the device and queue a time
 * correction based on the fastest one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DeviceSupport.Common.Events;
using BraneRix.DataEngine.DeviceSupport.Common.Packets;
using BraneRix.DataEngine.DeviceSupport.Common.Packets.Commands;

namespace QuadeZo.QuadeZo.Common {
	public class LorvitorOnlineDeviceCommandManager {
		private static readonly ILog Log = LogManager.GetLogger(typeof(LorvitorOnlineDeviceCommandManager));

		public event EventHandler<FileChunkUploadRequestEventArgs> FileChunkUploadRequestedResponse;
		public event EventHandler<FileDownloadRequestEventArgs> FileDownloadRequestedResponse;
		public event EventHandler<CommandRespondedEventArgs> CommandResponded;
		public event EventHandler<LorvitorPacketArgs> SendCommand;
		public event EventHandler<EventArgs> ConnectionLost;
		public event EventHandler<PinUpdateArgs> PinStateUpdate;

		/// <summary>
		/// Owns the authentication state, the waiting-for-response flag and the last send time that
		/// the worker loop reads on every pass.
		/// </summary>
		public CommandHandler _commandHandler;
		public bool IsAuthenticated => (_commandHandler.IsAuthenticated);

		/// <summary>
		/// The worker waits on this for SleepLoopWait ms on each pass, and CancelProcessor's Set
		/// cuts that wait short; being auto-reset, one Set releases one wait.
		/// </summary>
		private readonly AutoResetEvent cmdLoopWaitHandle = new AutoResetEvent(false);

		public int SleepLoopWait { get; set; } = NormalSleepLoopWaitTime;
		public const int NormalSleepLoopWaitTime = 200;
		public const int ShortSleepLoopWaitTime = 20;
		private bool _isReplaying;
		private bool _isClockOffsetSet;
		/// <summary>
		/// Outstanding local-time requests in send order, so each reply is paired with the oldest
		/// unanswered request.
		/// </summary>
		private readonly Queue<LorvitorPacketCommandRequestLocalTime> _localTimeRequestTimes = new Queue<LorvitorPacketCommandRequestLocalTime>();
		/// <summary>
		/// One entry per reply: round trip in milliseconds and the clock offset computed from it in
		/// microseconds.
		/// </summary>
		private readonly List<Tuple<double, long>> _clockOffsetRoundtripTimes = new List<Tuple<double, long>>();
		public bool ClockOffsetSet => _isClockOffsetSet;

		private void IsClockOffsetSetStateChanged(bool newState) {
			_isClockOffsetSet = newState;
		}

		/// <summary>
		/// Null args are skipped, which lets HandleEvents pass every `as` cast result here without
		/// checking the type first.
		/// </summary>
		public void RaiseCommandResponded(CommandRespondedEventArgs args) {
			if (CommandResponded != null && args != null) {
				CommandResponded(this, args);
			}
		}

		public void RaiseConnectionLost(ConnectionLostEventArgs args) {
			if (ConnectionLost != null && args != null) {
				ConnectionLost(this, args);
			}
		}

		private void RaisePinStateUpdate(PinUpdateArgs args) {
			if (PinStateUpdate != null && args != null) {
				PinStateUpdate(this, args);
			}
		}

		private void FileDownloadRequested(object sender, FileDownloadRequestEventArgs args) {
			FileDownloadRequestedResponse?.Invoke(this, args);
		}

		/// <summary>
		/// The queue is created here so commands can be enqueued at once, but StartProcessor
		/// replaces it, which drops anything queued before the thread starts.
		/// </summary>
		public LorvitorOnlineDeviceCommandManager(string pin, bool isReplaying) {
			_isReplaying = isReplaying;
			_commandHandler = new CommandHandler(pin, isReplaying);
			_commandHandler.StateUpdate += HandleEvents;
			_commandHandler.FileChunkUploadRequestedResponse += FileChunkUploadRequested;
			_commandHandler.FileDownloadRequestedResponse += FileDownloadRequested;
			_commandHandler.SendPacketToDevice += SendPacket;
			commandQueue = new BlockingCollection<LorvitorPacketCommand>();
		}

		public void SetPin(string pin) {
			_commandHandler.SetPin(pin);
		}

		public void SetFriendlyName(string name) {
			EnqueueCommand(new LorvitorPacketCommandSetFriendlyName(name));
		}

		private void SendPacket(object sender, LorvitorCommandArgs args) {
			RaisePacketSend(args.CommandPacket);
		}

		private void FileChunkUploadRequested(object sender, FileChunkUploadRequestEventArgs args) {
			FileChunkUploadRequestedResponse?.Invoke(this, args);
		}

		/// <summary>
		/// Each cast that doesn't match the runtime type yields null, and the matching raise helper
		/// then does nothing.
		/// </summary>
		private void HandleEvents(object sender, EventArgs args) {
			RaiseCommandResponded(args as CommandRespondedEventArgs);
			RaiseConnectionLost(args as ConnectionLostEventArgs);
			RaisePinStateUpdate(args as PinUpdateArgs);
		}

		public void AddPacket(LorvitorPacket packet) {
			_commandHandler.AddPacket(packet);
		}

		/// <summary>
		/// A thread that is still running is stopped first, so only one worker loop runs at a time
		/// from this method.
		/// </summary>
		public void StartProcessor() {
			if (thread != null && thread.IsAlive)
				StopProcessor();

			loop = true;
			ResetCommandQueue();
			Log.Debug("Starting Online Device Command Manager");
			SleepLoopWait = NormalSleepLoopWaitTime;
			thread = new Thread(ProcessCommands);
			thread.Start();
		}

		/// <summary>
		/// Wakes the worker, gives pending commands up to 1500 ms to be sent, then discards the
		/// rest, ends the loop and joins the thread for up to 1 s.
		/// </summary>
		public void StopProcessor() {
			CancelProcessor();
			// We lost the connection - drain the command queue of any commands registered
			var drainingCommandQueue = new Stopwatch();
			drainingCommandQueue.Start();
			Log.Debug("Stopping Online Device Command Manager");
			Thread.Sleep(10);
			// If loop is already false, for example after the worker raised ConnectionLost, no
			// time is spent waiting here.
			while (loop && commandQueue.Count > 0 && drainingCommandQueue.ElapsedMilliseconds < 1500) {
				Log.DebugFormat("Waiting for {0} pending commands to be sent to the device at {1}", commandQueue.Count,
					_commandHandler.LastSentCommandTime);
				Thread.Sleep(100);
			}

			ResetCommandQueue();
			Log.Debug("Stopped Online Device Command Manager");
			loop = false;
			try {
				if (thread != null && thread.IsAlive) {
					//add a wait timeout here since we could be calling StopProcessor from within the the thread itself, which would cause a hang
					if (!thread.Join(1000)) {
						// The reference is cleared only after a timed-out join; a thread that
						// finished keeps its reference, and StartProcessor's IsAlive check handles
						// that case.
						thread.Abort();
						thread = null;
					}
				}
			} catch (ThreadAbortException) {
				//ignore
			}
		}

		private void CancelProcessor() {
			// Force wakeup of the processing thread
			cmdLoopWaitHandle.Set();
		}

		public void ResetCommandLoopSleepTime() {
		}

		public void SetShortCommandLoopSleepTime() {
		}

		/// <summary>
		/// Clearing the clock-offset flag means a new round-trip measurement is needed after
		/// re-authenticating.
		/// </summary>
		public void ResetAuthenticationStateMachine() {
			Log.Debug("Reset authentication state machine");
			_commandHandler.ResetAuthenticationStateMachine();
			IsClockOffsetSetStateChanged(false);
		}

		public void StartRecording() {
			var cmd = new LorvitorPacketCommandStartRecording();
			EnqueueCommand(cmd);
		}

		public void StartStream() {
			var cmd = new LorvitorPacketCommandStartStream(0, 1);
			EnqueueCommand(cmd);
		}

		public void SetTime() {
			var cmd = new LorvitorPacketCommandSetTime(DateTimeUtils.GetUnixTime(DeviceClock.Now));
			EnqueueCommand(cmd);
		}

		public void StartStreamAndRecording() {
			var cmd = new LorvitorPacketCommandStartRecordAndStream();
			EnqueueCommand(cmd);
		}

		public void StopRecording() {
			//Wake the command processor thread, clear the command queue and send the StopRecording command
			CancelProcessor();
			ResetCommandQueue();
			var cmd = new LorvitorPacketCommandStopRecording();
			EnqueueCommand(cmd);
		}

		public void StopStreamAndRecording() {
			//Wake the command processor thread, clear the command queue and send the StopRecordAndStream command
			CancelProcessor();
			ResetCommandQueue();
			var cmd = new LorvitorPacketCommandStopRecordAndStream();
			EnqueueCommand(cmd);
		}

		public void StopStream() {
			var cmd = new LorvitorPacketCommandStopStream();
			EnqueueCommand(cmd);
		}

		public void StartTestSignal() {
			var cmd = new LorvitorPacketCommandStartTestSignal();
			EnqueueCommand(cmd);
		}

		public void StopTestSignal() {
			var cmd = new LorvitorPacketCommandStopTestSignal();
			EnqueueCommand(cmd);
		}

		public void RequestChannelInfo() {
			EnqueueCommand(new LorvitorPacketCommandRequestChannelInfo());
		}

		public void SetImpedanceLevel(uint newImpedanceLevel) {
			var cmd = new LorvitorPacketCommandSetImpedanceSignalLevel((int) newImpedanceLevel);
			EnqueueCommand(cmd);
		}

		public void GetFile(string filename) {
			var cmd = new LorvitorPacketCommandGetFile(filename);
			EnqueueCommand(cmd);
		}

		public void PutFileChunk(string filename, uint chunkNo, byte[] chunkBytes) {
			var cmd = new LorvitorPacketCommandPutFile(chunkNo, filename, chunkBytes);
			EnqueueCommand(cmd);
		}

		/// <summary>
		/// True while either the handler has a command in flight or commands are still queued here.
		/// </summary>
		public bool HasUnhandledCommand => _commandHandler.HasUnhandledCommand || commandQueue.Count > 0;

		#region Command processor

		private void ProcessCommands() {
			try {
				loop = true;
				while (loop) {
					// DateTime.MinValue means nothing has been sent yet, so the timeout check is
					// skipped. For example, with a 5 s response wait time and a last send 6 s ago,
					// the loop ends and reports the connection lost.
					DateTime lastSentCommandTime = _commandHandler.LastSentCommandTime;
					if (loop && lastSentCommandTime != DateTime.MinValue) {
						if (DateTime.UtcNow - lastSentCommandTime > _commandHandler.CommandResponseWaitTime) {
							Log.Error(
								$"Device seems to have disconnected (didn't receive any response for {lastSentCommandTime})");
							loop = false;
							RaiseConnectionLost(new ConnectionLostEventArgs());
							break;
						}
					}

					// At most one command is taken per pass. TryTake blocks for up to 10 ms and
					// leaves command null when the queue is empty.
					if (IsAuthenticated && !_commandHandler.IsWaitingForResponse) {
						commandQueue.TryTake(out LorvitorPacketCommand command, 10);
						if (command != null) {
							_commandHandler.ProcessCommand(command);
						}
					}

					cmdLoopWaitHandle.WaitOne(SleepLoopWait);
				}
			} catch (AuthenticationException) {
				Log.Error("The device did not authenticate.");
				RaiseConnectionLost(new ConnectionLostEventArgs());
			} catch (ThreadAbortException) {
				Log.Info("Device Command Manager thread was aborted");
			} catch (Exception ex) {
				Log.Error("Unexpected exception in Device Command Manager thread", ex);
			}

			Log.Info("Thread has stopped");
		}

		/// <summary>
		/// Command 24 is only left out of the debug log; it is still raised through SendCommand
		/// like any other.
		/// </summary>
		private void RaisePacketSend(LorvitorPacketCommand command) {
			//ignore command 24 since they are generated often
			if (command != null && command.Command != 24) {
				Log.DebugFormat("Sending command {0}", command);
			}

			SendCommand?.Invoke(this, new LorvitorPacketArgs(command));
		}

		private void EnqueueCommand(LorvitorPacketCommand cmd) {
			commandQueue.Add(cmd);
		}

		/// <summary>
		/// Replacing the collection discards every command in it; the worker reads the field again
		/// on its next pass and so picks up the new queue.
		/// </summary>
		private void ResetCommandQueue() {
			commandQueue = new BlockingCollection<LorvitorPacketCommand>();
		}

		/// <summary>
		/// Earlier measurements are cleared. While recording, requests are sent but not tracked, so
		/// their replies find the queue empty and are ignored by HandleLocalTimePacket.
		/// </summary>
		public void GetDeviceLocalTime(int numberOfRoundtrips, bool isRecording) {
			_clockOffsetRoundtripTimes.Clear();
			_localTimeRequestTimes.Clear();
			for (var i = 0; i < numberOfRoundtrips; i++) {
				var p = new LorvitorPacketCommandRequestLocalTime();
				if (!isRecording) {
					_localTimeRequestTimes.Enqueue(p);
				}

				EnqueueCommand(p);
			}
		}

		public void SendCorrectTime(long correction) {
			var p = new LorvitorPacketCommandCorrectTime(correction);
			EnqueueCommand(p);
		}

		public void HandleLocalTimePacket(LorvitorPacketLocalTime packet) {
			// The receive time is taken before any checks so that the round trip isn't lengthened
			// by the work below.
			var receiverTime = DeviceClock.Now;
			if (packet == null) {
				Log.Debug("Get LocalTime Measurement timed out");
				return;
			}

			if (_localTimeRequestTimes.Count == 0) {
				if (_isReplaying == false)
					Log.Error("Got datetime response without a request");
				return;
			}

			var sendPacket = _localTimeRequestTimes.Dequeue();
			var deviceTimeReceived = DateTimeUtils.ConvertUnixMicrosecondDateTimeToDateTime(packet.LocalTime);
			var deviceLocalTimestamp = sendPacket.GetSendTime();
			//number of milliseconds that the send packet to the device and the response packet took
			var roundTripTimeInMilliseconds = (receiverTime - deviceLocalTimestamp).TotalMilliseconds;
			//device time when the send packet arrives at the device, use this to create a corrected time
			var deviceTimestampPacketWasReceived = deviceLocalTimestamp.AddMilliseconds(roundTripTimeInMilliseconds / 2.0);
			// Example: sent at 12:00:00.000 and answered at .040 gives a 40 ms round trip and a
			// midpoint of .020; a device time of .015 then gives a 5 ms offset, stored as 5000 µs.
			var clockOffset =
				(long) ((deviceTimestampPacketWasReceived - deviceTimeReceived).TotalMilliseconds * 1000);
			_clockOffsetRoundtripTimes.Add(
				new Tuple<double, long>(roundTripTimeInMilliseconds, clockOffset));
			//Done with measuring roundtrips
			if (_localTimeRequestTimes.Count == 0) {
				ProcessRoundtripMeasurements();
			}
		}

		/// <summary>
		/// Called only after an entry has been added, so Min never sees an empty list.
		/// FirstOrDefault picks the earliest entry among equal minimum round trips.
		/// </summary>
		private void ProcessRoundtripMeasurements() {
			// find best roundtrip time
			var minTime = _clockOffsetRoundtripTimes.Min(t => t.Item1);
			var tup = _clockOffsetRoundtripTimes.FirstOrDefault(t => t.Item1 == minTime);
			if (tup == null)
				tup = _clockOffsetRoundtripTimes.Last();

			var clockOffset = tup.Item2;
			Log.DebugFormat("Clock offset {0}us", clockOffset);
			SendCorrectTime(clockOffset);
			// The flag is set once the correction is queued, not when the device confirms it.
			IsClockOffsetSetStateChanged(true);
		}

		#endregion //Processor

		/// <summary>
		/// Volatile because the worker thread reads it while StopProcessor and the worker itself
		/// write it.
		/// </summary>
		private volatile bool loop = false;
		/// <summary>
		/// Not readonly because ResetCommandQueue swaps in a fresh collection.
		/// </summary>
		private BlockingCollection<LorvitorPacketCommand> commandQueue;
		private Thread thread;
	}
}
