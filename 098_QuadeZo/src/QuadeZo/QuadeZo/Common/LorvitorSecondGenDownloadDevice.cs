using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DeviceFrameworkCore;
using BraneRix.DataEngine.DeviceSupport.Common.Commands;
using QuadeZo.QuadeZo.Common.Constants;
using QuadeZo.QuadeZo.Common.os;
// the later protocol's name for the clock states the alarm check reads back
using AlarmClockStatusCheck = BraneRix.DataEngine.DeviceSupport.Common.Commands.DeviceClockStatus;

namespace QuadeZo.QuadeZo.Common
{
    /// <summary>
    /// Abstract class for devices of the _LORVITOR FORM series products
    /// </summary>
    public abstract class LorvitorSecondGenDownloadDevice : LorvitorDownloadDevice, IPressureCalibratableDevice
    {
        /// <summary>
        /// The log
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(LorvitorSecondGenDownloadDevice));

        /// <summary>
        /// Unbuffered file access (FILE_FLAG_NO_BUFFERING)
        /// </summary>
        private const FileOptions FileFlagNoBuffering = (FileOptions)0x20000000;

        public event EventHandler<EventArgs> SensorCalibrationFailed;

        /// <summary>
        /// Initializes a new instance of the <see cref="LorvitorSecondGenDownloadDevice"/> class.
        /// </summary>
        /// <param name="deviceInfo">The device information.</param>
        public LorvitorSecondGenDownloadDevice(DownloadDeviceInformation deviceInfo) : base(deviceInfo)
        {
        }

        /// <summary>
        /// Starts the pressure calibration.
        /// </summary>
        public void StartPressureCalibration()
        {
            this.SendCommand(new StartPressureCalibrationCommand());
        }

        /// <summary>
        /// Checks the pressure calibration status.
        /// </summary>
        /// <param name="statusResponse">The status response.</param>
        /// <returns><c>true</c> if the calibration process has finished.</returns>
        private bool StartPressureCalibration(out StatusResponse statusResponse)
        {
            // Sends the status query and reads the status file back straight away. The out value
            // is whatever the device has written so far, so callers must poll until this returns
            // true.
            CheckPressureCalibrationStatusCommand checkPressureCalibrationStatusCommand =
                new CheckPressureCalibrationStatusCommand();
            this.SendCommand(checkPressureCalibrationStatusCommand);

            var status = ReadDeviceStatus();

            statusResponse = CheckPressureCalibrationStatusCommand.GetStatus(status);

            bool finished = CheckPressureCalibrationStatusCommand.IsCommandProcessFinished(status);

            return finished;
        }

        /// <summary>
        /// Ejects the specified check pressure calibration.
        /// </summary>
        /// <param name="checkPressureCalibration">if set to <c>true</c> [check pressure calibration].</param>
        /// <returns></returns>
        public override async Task<bool> Eject(bool checkPressureCalibration)
        {
            //We could be running in local mode for testing, so just return
            if (IsLocal)
            {
                return true;
            }

            //Only check the pressure calibration if we have been asked
            if (checkPressureCalibration)
            {
                //Check the pressure calibration of the device
                if (!await CheckPressureCalibrationValid())
                {
                    // A failed calibration only raises the event. The eject and shutdown still go
                    // ahead.
                    OnSensorCalibrationFailed();
                }
            }

            //Eject the USB device
            try
            {
                // With no drive name there is nothing to eject, and no shutdown is sent, yet this
                // still counts as success.
                if (string.IsNullOrEmpty(this.DriveInfo.Name)) return true;
                
                Log.Debug("Ejecting device " + this.DriveInfo.Name);

                //Windows will refuse to eject the drive if the _Lorvitor FORM is going to restart, as such we have to check
                //if the logger is shutting down and only send the power off command if we actually eject the device correctly.
                if (USBDeviceEjector.EjectUSBDevice(this.DriveInfo.Name.Replace(@"\", string.Empty)))
                {
                    ShutDownCommand shutDownCommand = new ShutDownCommand();
                    this.SendCommand(shutDownCommand);
                    Log.Debug("Device ejected and shutdown signal sent");
                }
                else
                {
                    Log.Debug("Unable to eject device");
                    return false;
                }
            }
            catch (Exception exception)
            {
                Log.Error("Unable to eject device", exception);
                return false;
            }

            return true;
        }

        private void OnSensorCalibrationFailed()
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null reference.
            EventHandler<EventArgs> handler = this.SensorCalibrationFailed;
            handler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        /// <returns></returns>
        /// 
        public override bool Reset()
        {
            try
            {
                // A send failure is reported as false rather than thrown. Returning true means
                // only that the command was sent, not that the reset finished.
                FactoryResetCommand factoryResetCommand = new FactoryResetCommand();
                this.SendCommand(factoryResetCommand);
            }
            catch (Exception exception)
            {
                Log.Error("Unable to reset device", exception);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the pressure calibration valid.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CheckPressureCalibrationValid()
        {
            StatusResponse status;

            try
            {
                // Only the presence of the variable matters, not its value. Defining it with any
                // value skips the device check and reports calibration as valid.
                if (Environment.GetEnvironmentVariable("LorvitorCheckPressureCalibration") != null)
                {
					// Bypass pressure calibration
                    return true;
                }

                status = StatusResponse.Unknown;
                int iterations = 0;
                // Polls up to 50 times with 200 ms between attempts, so the device gets roughly 10
                // seconds to finish calibrating. If it never reports finished, the last status
                // read is what gets judged, and anything but Success counts as invalid.
                while (iterations++ < 50 && !StartPressureCalibration(out status))
                {
                    await Task.Delay(200);
                }

                // The counter is post-incremented in the loop test, so on an early finish this
                // logs one more than the attempts that failed. When all 50 attempts are used up,
                // the failing test still increments it and this logs 51.
                Log.Debug($"Pressure calibraiton status {status}, took {iterations} iterations to complete");
                
                return (status == StatusResponse.Success);
            }
            catch (Exception exception)
            {
                Log.Error("Unable to check pressure calibration", exception);
                return false;
            }
        }

        /// <summary>
        /// Connect to bluetooth auxiliary device.
        /// </summary>
        /// <param name="bluetoothAddress"></param>
        /// <returns></returns>
        public override void ConnectToAuxiliaryDevice(string bluetoothAddress)
        {
            var connectionCommand = new ConnectionCommand(bluetoothAddress);
            this.SendCommand(connectionCommand);
        }

        /// <summary>
        /// Checks bluetooth device connection status.
        /// </summary>
        /// <param name="bluetoothAddress"></param>
        /// <param name="ct"></param>
        /// <returns></returns>
        public override async Task<bool> CheckAuxiliaryDeviceConnectionStatus(string bluetoothAddress, CancellationToken ct)
        {
            // Allows up to 20 checks, each taking about one second (100 ms before reading plus 900
            // ms after), so roughly 20 seconds before giving up with false. Cancellation is
            // observed both here and during each delay.
            for (int retries = 0; retries < 20; retries++)
            {
                ct.ThrowIfCancellationRequested();

                //Send command
                var connectionStatusCheckCommand = new ConnectionStatusCheckCommand(bluetoothAddress);
                this.SendCommand(connectionStatusCheckCommand);

                //Wait
                await Task.Delay(100, ct);

                //Get response
                var response = ConnectionStatusCheckCommand.ReadDeviceResponse(this.ReadDeviceStatus());

                //Analyse response
                switch (response)
                {
                    case ConnectionStatusCheckCommand.ConnectionStatusResponse.Connected:
                        return true;

                    // When bonded to another recorder, the bonding list is erased and a reboot is
                    // raised, because the device restarts. The caller gets false and must pair
                    // again afterwards.
                    case ConnectionStatusCheckCommand.ConnectionStatusResponse.ConnectedToOtherDevice:
                        //Automatically erase device's bonding list
                        var eraseBondingCommand = new EraseBondingCommand();
                        this.SendCommand(eraseBondingCommand);
                        
                        this.RaiseDeviceRebooted(Strings.DeviceConnectedToAnotherMessage);
                        return false;

                    case ConnectionStatusCheckCommand.ConnectionStatusResponse.Connecting:
                    case ConnectionStatusCheckCommand.ConnectionStatusResponse.NotFound:
                    case ConnectionStatusCheckCommand.ConnectionStatusResponse.Connected3rd:
                    case ConnectionStatusCheckCommand.ConnectionStatusResponse.Connected4th:
                        break;

                    // Any response not listed above ends the polling with an exception, rather
                    // than being retried.
                    default:
                        Log.Error(string.Format("Connection check command in unexpected state: {0}", response));
                        throw new ArgumentOutOfRangeException();
                }

                await Task.Delay(900, ct);
            }

            return false;
        }

        private string ReadDeviceStatus()
        {
            // The file is opened unbuffered so that each read fetches what the device currently
            // holds, rather than a cached copy from an earlier command.
            using (var fileStream = new FileStream(System.IO.Path.Combine(this.CommandPath, CommandConstants.STATUS_FILE),
                FileMode.Open,
                FileAccess.Read,
                FileShare.Read,
                bufferSize: 1024,
                FileFlagNoBuffering))
            using (StreamReader streamReader = new StreamReader(fileStream))
            {
                return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Disconnects from auxiliary device.
        /// </summary>
        /// <param name="bluetoothAddress"></param>
        /// <returns></returns>
        public override async Task DisconnectFromAuxiliaryDevice(string bluetoothAddress)
        {
            var disconnectionCommand2 = new TurnOffOnDisconnectCommand(bluetoothAddress);

            var disconnectionCommand = new DisconnectionCommand(bluetoothAddress);

            // The turn-off-on-disconnect setting has to reach the oximeter before the disconnect
            // itself. The 100 ms gaps keep the two commands from reaching the oximeter's UART back
            // to back.
            this.SendCommand(disconnectionCommand2);

            //Hack to solve issue with OxyPro UART timeout
            await Task.Delay(100);

            this.SendCommand(disconnectionCommand);

            await Task.Delay(100);
        }

        /// <summary>
        /// Gets the oximeter activation mode.
        /// </summary>
        /// <param name="bluetoothAddress"></param>
        /// <returns></returns>
        public override async Task<ActivationMode> GetOximeterActivationMode(string bluetoothAddress)
        {
            // Up to 20 attempts with 100 ms waits, so about 2 seconds. A parse that succeeds but
            // yields Unknown is treated the same as no answer, and the loop tries again.
            for (int i = 0; i < 20; i++)
            {
                //Send command
                GetBluetoothActivationModeCommand getBluetoothActivationModeCommand = new GetBluetoothActivationModeCommand(bluetoothAddress);
                this.SendCommand(getBluetoothActivationModeCommand);

                //Wait
                await Task.Delay(100);

                ActivationMode activationMode = ActivationMode.ActivationUnknown;
                if (GetBluetoothActivationModeCommand.ParseActivationMode(this.ReadDeviceStatus(), out activationMode))
                {
                    if (activationMode != ActivationMode.ActivationUnknown)
                    {
                        return activationMode;
                    }
                }
            }

            return ActivationMode.ActivationUnknown;
        }

        /// <summary>
        /// Sets the oximeter activation mode.
        /// </summary>
        /// <param name="activationMode"></param>
        /// <param name="bluetoothAddress"></param>
        /// <returns></returns>
        public override void SetOximeterActivationMode(ActivationMode activationMode, string bluetoothAddress)
        {
            SetBluetoothActivationModeCommand setBluetoothActivationModeCommand =
                new SetBluetoothActivationModeCommand(activationMode, bluetoothAddress);
            this.SendCommand(setBluetoothActivationModeCommand);
        }

        /// <summary>
        /// Set the RTC clock and scheduled recording start time
        /// </summary>
        /// <param name="deviceClock">The clock setting</param>
        /// <param name="scheduledRecordingStart">The scheduled recording</param>
        public override async Task SetDeviceClockAndScheduleRecording(DateTime? deviceClock, DateTime? scheduledRecordingStart)
        {
            if (deviceClock.HasValue)
            {
                var setDeviceClockCommand = new SetDeviceClockCommand(deviceClock.Value);
                this.SendCommand(setDeviceClockCommand);
				// Gives the device 250 ms to apply the clock before the status check, and then 20
				// ms for the status file to be written. Shortening either delay risks reading the
				// status of an earlier command.
				await Task.Delay(250);
                var checkDeviceClockStatusCommand = new CheckDeviceClockStatusCommand();
                this.SendCommand(checkDeviceClockStatusCommand);
				await Task.Delay(20);
                var status = CheckDeviceClockStatusCommand.ReadDeviceResponse(this.ReadDeviceStatus());
                // Only these three states count as failure, so any other reply, including an
                // unrecognised one, is accepted as set.
                if (status == DeviceClockStatus.Hanging_On || status == DeviceClockStatus.FailedToSet || status == DeviceClockStatus.InvalidParameter)
                {
                    throw new Exception($"Failed to set clock failed as {status}");
                }
            }

            // The alarm is handled independently of the clock. A failure to set the clock throws
            // before the alarm is attempted, so the alarm is never set in that case.
            if (scheduledRecordingStart.HasValue)
            {
                var setAlarmClockCommand = new SetAlarmClockCommand(scheduledRecordingStart.Value);
                this.SendCommand(setAlarmClockCommand);
				await Task.Delay(250);
                var checkAlarmClockStatusCommand = new CheckAlarmClockStatusCommand();
                this.SendCommand(checkAlarmClockStatusCommand);
				await Task.Delay(20);
                var status = CheckAlarmClockStatusCommand.ReadDeviceResponse(this.ReadDeviceStatus());
                // The alarm check uses the same rule as the clock: only these three states are
                // treated as failures.
                if (status == AlarmClockStatusCheck.Hanging_On || status == AlarmClockStatusCheck.FailedToSet || status == AlarmClockStatusCheck.InvalidParameter)
                {
                    throw new Exception($"Alarm clock failed as {status}");
                }
            }
        }

        public override bool CheckDriveFormatValid()
        {
            CheckDriveStatusCommand checkDriveStatusCommand = new CheckDriveStatusCommand();
            this.SendCommand(checkDriveStatusCommand);

            //Safety wait
            Thread.Sleep(100);

            return !CheckDriveStatusCommand.DeviceRequiresFormat(ReadDeviceStatus());
        }

        public override void FormatDrives()
        {
            FormatDriveCommand formatDriveCommand = new FormatDriveCommand();
            this.SendCommand(formatDriveCommand);
        }
    }
}
