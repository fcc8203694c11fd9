/*
 * Drives a ResMed S10 over a serial link that the host supplies. Commands go out only through the
 * SendToDevice event. Received packages come back through Parse, which passes their bytes to the
 * SerialDecoder created by SetWriter. Initialize sends two enabling commands one second apart and
 * starts a background thread. That thread first queries every key in
 * ResmedS1Settings.SettingsCommands, then loops over seven data queries until Stop clears the
 * polling flag. Stop sends the same two commands with 0, ReStart clears IsInitialized so Start can
 * run the whole sequence again, and status changes go out through StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkFW;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.ResMedDevices.S10
{
    public class ResmedS10Device : DeviceBase, IOnlineDevice, ISerialDecodingDevice, IOnlineMessagingDevice

    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ResmedS10Device));
        /// <summary>
        /// Null until SetWriter runs, and Parse drops every package while it is null.
        /// </summary>
        private SerialDecoder _serialDecoder;
        private Thread _pollingThread;
        private bool _pollling;
        private OnlineStatus _status;
        public event EventHandler<WriteToDeviceArs> SendToDevice;
        public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

        /// <summary>
        /// Filled by QueryDeviceSettings with one "G S " command per settings key.
        /// </summary>
        private List<string> _deviceSettingsString = new List<string>();
		public override string Name => Strings.ResMedSerialS10Adapter;
		public override Version Version => new Version(1, 0, 0);
		
        public override DeviceCategory Category => DeviceCategory.PAP;
        
        public override string TypeID => "TelmeTec.ResMedS10";
        public bool RequiresInitialization { get; private set; }
        public bool IsInitialized { get; private set; }
        public OnlineStatus Status
        {
            get => _status;
            // Setting the property always passes an empty message to SetStatus.
            set => SetStatus(value, "");
        }

        public string StatusMessage { get; set; }

        /// <summary>
        /// Creates the decoder that Parse uses, whereas CreateSerialDecoder returns a new decoder
        /// without storing it.
        /// </summary>
        public void SetWriter(IRecordingWriter writer)
        {
            _serialDecoder = new SerialDecoder(Serial, writer);
        }

        public object CreateSerialDecoder(IRecordingWriter writer)
        {
            return new SerialDecoder(Serial, writer);
        }

        public object GetSerialDecoder()
        {
            return _serialDecoder;
        }

        public void Initialize()
        {
            // Does nothing until a SendToDevice handler is attached, so Parse keeps calling this
            // for every package until one is. The flag is set before the commands are sent, so
            // later calls skip them and never start a second polling thread. The two sleeps block
            // the caller for about two seconds.
            if (!IsInitialized)
            {
                if (SendToDevice != null)
                {
                    IsInitialized = true;
                    _logger.DebugFormat("Sending start commands to device");
                    SendToDevice(this, new WriteToDeviceArs
                    {
                        DeviceInstanceId = ID,
                        Data = SerialParser.BuildCommand("P S &APN 1")
                    });
                    Thread.Sleep(1000);
                    SendToDevice(this, new WriteToDeviceArs
                    {
                        DeviceInstanceId = ID,
                        Data = SerialParser.BuildCommand("P S &PMD 1")
                    });
                    Thread.Sleep(1000);

					_logger.DebugFormat("Starting polling thread");
					_pollling = true;
					_pollingThread = new Thread(PollingFunction);
					_pollingThread.Start();
				}
            }
		}

		public void Start()
		{
			Initialize();
		}

		/// <summary>
		/// Sends the disable commands in the reverse pair to Initialize, then stops polling; like
		/// Initialize, it skips the commands when no SendToDevice handler is attached.
		/// </summary>
		public void Stop()
		{
			SendToDevice?.Invoke(this, new WriteToDeviceArs
			{
				DeviceInstanceId = ID,
				Data = SerialParser.BuildCommand("P S &APN 0")
			});
			Thread.Sleep(1000);
			SendToDevice?.Invoke(this, new WriteToDeviceArs
			{
				DeviceInstanceId = ID,
				Data = SerialParser.BuildCommand("P S &PMD 0")
			});
			Thread.Sleep(1000);


			// The polling loop sees the cleared flag at its next check. If the thread has not
			// ended within 500 ms, it is aborted.
			_pollling = false;
			if (_pollingThread != null && !_pollingThread.Join(500))
			{
				_pollingThread.Abort();
			}
		}

		public void ReStart()
		{
			_logger.DebugFormat("Restarting Resmed A10");
			Stop();

			// Without clearing the flag, the Initialize call inside Start would return at once.
			IsInitialized = false;
			Start();
		}

        public void Parse(SerializedPackage package)
        {
            if (!IsInitialized)
            {
                Initialize();
            }

            // Empty packages and packages without a timestamp are ignored, and the first accepted
            // package switches the status to Online. Package ID 1 is passed for every package.
            if (_serialDecoder != null && package.Data.Length != 0)
            {
                if (package.TimeStamp != null)
                {
                    if (_status != OnlineStatus.Online)
                    {
                        SetStatus(OnlineStatus.Online, "");
                    }

                    _serialDecoder.ProcessPackage(1, package.Data, package.TimeStamp.Value);
                }
            
            }
        }

        public void Parse(JsonSerializedPackage package) { }
		
		private void PollingFunction()
		{
			try
			{
				// Settings are queried once per thread start. The loop then repeats the data
				// queries about every 2.2 seconds: seven commands at 300 ms each, plus 100 ms.
				QueryDeviceSettings();

				while (_pollling)
				{
					QueryPollData();
					Thread.Sleep(100);
				}
			}
			catch (ThreadAbortException)
			{
				_logger.Info("ResMed Airsense 10 polling thread aborted");
			}
			catch (Exception e)
			{
				_logger.Error("Error polling Airsense 10 for data", e);
			}

			

		}

		private void QueryPollData()
		{
			if (SendToDevice != null)
			{
				// The response to each of these identifiers is decoded by
				// SerialDecoder.ProcessBreathData into a breath or pressure channel.
				List<string> pollCommands = new List<string>();
				pollCommands.Add("G S #MVT");
				pollCommands.Add("G S #RRR");
				pollCommands.Add("G S #TID");
				pollCommands.Add("G S #IPC");
				pollCommands.Add("G S #MPA");
				pollCommands.Add("G S #MPI");
				pollCommands.Add("G S #ATP");
				foreach (var settingsCommand in pollCommands)
				{
					var cmd = SerialParser.BuildCommand(settingsCommand);
					SendToDevice(this, new WriteToDeviceArs
					{
						DeviceInstanceId = ID,
						Data = cmd
					});
					Thread.Sleep(300);
				}
			}
		}

		private void QueryDeviceSettings()
		{
			if (SendToDevice != null)
			{
				// With the seven current keys this sends seven commands, such as "G S #FGT", 100
				// ms apart.
				_deviceSettingsString =
					ResmedS1Settings.SettingsCommands.Select(a => "G S " + a.Key).ToList();
				foreach (var settingsCommand in _deviceSettingsString)
				{
					var cmd = SerialParser.BuildCommand(settingsCommand);
					SendToDevice(this, new WriteToDeviceArs
					{
						DeviceInstanceId = ID,
						Data = cmd
					});
					Thread.Sleep(100);
				}
			}
		}


		/// <summary>
		/// The new status and message are stored even when nobody subscribes. The log line and the
		/// event, which carries both the old and new status, only happen when StatusChanged has a
		/// handler.
		/// </summary>
		public void SetStatus(OnlineStatus status, string message)
        {
            var old = _status;
            _status = status;
            StatusMessage = message;
            if (StatusChanged != null)
            {
                _logger.DebugFormat("Setting Resmed S10 serial status to : {0}, ID : {1} ", status, ID);
                StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, old, _status));
            }
        }

		/// <summary>
		/// Exposes DataTimeout through an explicit IOnlineDevice implementation.
		/// </summary>
		TimeSpan? IOnlineDevice.DataTimeout => DataTimeout;
	}
}
