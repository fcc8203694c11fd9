using System;

namespace BraneRix.DataEngine.DeviceSupport
{
    /// <summary>
    /// Base of the commands LorvitorDeviceCommandManager queues for a Lorvitor device: each
    /// command gives its code and parameter size and writes its parameters; the manager numbers
    /// it (Key) and may send it again up to MaxRepeatCount times.
    /// </summary>
    public abstract class DeviceCommand
    {
        public int Key { get; set; }
        public int RepeatCount { get; set; }
        public virtual int MaxRepeatCount { get; set; }

        /// <summary>Number of parameter bytes after the command code.</summary>
        public abstract int Size { get; }

        public abstract byte Command { get; }

        /// <summary>Writes the Size parameter bytes; commands without parameters leave it as is.</summary>
        protected virtual void OnCreateCommand(byte[] buffer)
        {
        }

        /// <summary>
        /// The command payload in the device's order: key, command code, then Size parameter bytes.
        /// </summary>
        public byte[] CreateCommand()
        {
            var parameters = new byte[Size];
            OnCreateCommand(parameters);
            var bytes = new byte[2 + Size];
            bytes[0] = (byte)Key;
            bytes[1] = Command;
            Buffer.BlockCopy(parameters, 0, bytes, 2, Size);
            return bytes;
        }
    }

    /// <summary>Command codes (LorvitorDeviceConstants' REC_COMMAND_* values) by the names the commands use.</summary>
    public enum DeviceCommandEnum : byte
    {
        START_STREAM = (byte)LorvitorDeviceConstants.REC_COMMAND_STARTSTREAM,
        STOP_STREAM = (byte)LorvitorDeviceConstants.REC_COMMAND_STOPSTREAM,
        SET_REFERENCE = (byte)LorvitorDeviceConstants.REC_COMMAND_SETREFERENCE,
        START_RECORDING = (byte)LorvitorDeviceConstants.REC_COMMAND_STARTRECORDING,
        STOP_RECORDING = (byte)LorvitorDeviceConstants.REC_COMMAND_STOPRECORDING,
        START_LOGIN = (byte)LorvitorDeviceConstants.REC_COMMAND_STARTLOGIN,
        SET_TIME = (byte)LorvitorDeviceConstants.REC_COMMAND_SETTIME,
        START_TEST_SIGNAL = (byte)LorvitorDeviceConstants.REC_COMMAND_STARTTESTSIGNAL,
        STOP_TEST_SIGNAL = (byte)LorvitorDeviceConstants.REC_COMMAND_STOPTESTSIGNAL,
        SET_HW_IMPEDANCE_LEVEL = (byte)LorvitorDeviceConstants.REC_COMMAND_SETIMPEDANCESIGNALLEVEL,
        SET_FRIENDLY_NAME = (byte)LorvitorDeviceConstants.REC_COMMAND_SETFRIENDLYNAME,
        START_RECORD_AND_STREAM = (byte)LorvitorDeviceConstants.REC_COMMAND_STARTRECORDANDSTREAM,
        STOP_RECORD_AND_STREAM = (byte)LorvitorDeviceConstants.REC_COMMAND_STOPRECORDANDSTREAM
    }

    /// <summary>File and large-object command codes (LorvitorDeviceConstants' REC_COMMAND_* values).</summary>
    public enum LorvitorDeviceCommands : byte
    {
        Device_GetFile = (byte)LorvitorDeviceConstants.REC_COMMAND_GETFILE,
        Device_InsertBinaryLargeObject = (byte)LorvitorDeviceConstants.REC_COMMAND_INSERTBINARYLARGEOBJECT
    }
}
