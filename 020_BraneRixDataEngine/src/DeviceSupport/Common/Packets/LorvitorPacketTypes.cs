using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    /// <summary>
    /// Packet type IDs on the wire, by the names LorvitorPacketBuilder and the packet classes use;
    /// the values are LorvitorDeviceConstants' REC_PACKET_ID_* codes.
    /// </summary>
    public enum LorvitorPacketType : uint
    {
        FormatVersion = LorvitorDeviceConstants.REC_PACKET_ID_FILEHEADER,
        Keyframe = LorvitorDeviceConstants.REC_PACKET_ID_KEYFRAME,
        ChannelData = LorvitorDeviceConstants.REC_PACKET_ID_CHANNELDATA,
        ChannelInfo = LorvitorDeviceConstants.REC_PACKET_ID_CHANNELINFO,
        Connected = LorvitorDeviceConstants.REC_PACKET_ID_CONNECTED,
        Disconnected = LorvitorDeviceConstants.REC_PACKET_ID_DISCONNECTED,
        Timestamp = LorvitorDeviceConstants.REC_PACKET_ID_TIMESTAMP,
        ChannelQuality = LorvitorDeviceConstants.REC_PACKET_ID_CHANNEL_QUALITY,
        StudyQuality = LorvitorDeviceConstants.REC_PACKET_ID_STUDY_QUALITY,
        Event = LorvitorDeviceConstants.REC_PACKET_ID_EVENT,
        RecordId = LorvitorDeviceConstants.REC_PACKET_ID_RECORDID,
        FileRequest = LorvitorDeviceConstants.REC_PACKET_ID_FILE,
        SerialPortOut = LorvitorDeviceConstants.REC_PACKET_ID_COMMAND,
        CommandResult = LorvitorDeviceConstants.REC_PACKET_ID_COMMAND_RESULT,
        DeviceState = LorvitorDeviceConstants.REC_PACKET_ID_DEVICESTATE,
        SerialPortInfo = LorvitorDeviceConstants.REC_PACKET_ID_SERIALPORTINFO,
        LoginPrompt = LorvitorDeviceConstants.REC_PACKET_ID_LOGINPROMPT,
        PasswordPeapChallenge = LorvitorDeviceConstants.REC_PACKET_ID_PASSWORDCHALLENGE,
        PinEapTlsRequest = LorvitorDeviceConstants.REC_PACKET_ID_PINCHALLENGE,
        VendorSpecificBlobIn = LorvitorDeviceConstants.REC_PACKET_ID_BINARYLARGEOBJECT,
        ChannelReferences = LorvitorDeviceConstants.REC_PACKET_ID_CHANNELREFERENCES,
        LocalClock = LorvitorDeviceConstants.REC_PACKET_ID_LOCALTIME,
        Debug = LorvitorDeviceConstants.REC_PACKET_ID_DEBUG,
        VendorInfo = LorvitorDeviceConstants.REC_PACKET_ID_VENDORINFO,
        // the later protocol's reset-encryption packet: past the one-byte wire type, so none arrives
        ResetEncryption = 0x100,
        // the later protocol's names for the same packets: the stream's opening packet (before the
        // login prompt; the host answers with its time), the login prompt and the two challenges
        Time = FormatVersion,
        LoginStatus = LoginPrompt,
        PasswordChallenge = PasswordPeapChallenge,
        PinChallenge = PinEapTlsRequest
    }

    /// <summary>
    /// Packet type IDs by the names the online event manager compares PacketType with.
    /// </summary>
    public static class LorvitorPacketTypes
    {
        public const uint LorvitorPacket_ChannelInfo = LorvitorDeviceConstants.REC_PACKET_ID_CHANNELINFO;
        public const uint LorvitorPacket_Connect = LorvitorDeviceConstants.REC_PACKET_ID_CONNECTED;
        public const uint LorvitorPacket_Disconnect = LorvitorDeviceConstants.REC_PACKET_ID_DISCONNECTED;
        public const uint LorvitorPacket_Timestamp = LorvitorDeviceConstants.REC_PACKET_ID_TIMESTAMP;
        public const uint LorvitorPacket_Event = LorvitorDeviceConstants.REC_PACKET_ID_EVENT;
        public const uint LorvitorPacket_DeviceState = LorvitorDeviceConstants.REC_PACKET_ID_DEVICESTATE;
        public const uint LorvitorPacket_SerialPortInfo = LorvitorDeviceConstants.REC_PACKET_ID_SERIALPORTINFO;
        public const uint LorvitorPacket_BinaryLargeObject = LorvitorDeviceConstants.REC_PACKET_ID_BINARYLARGEOBJECT;
        public const uint LorvitorPacket_AmplifierConfiguration = LorvitorDeviceConstants.REC_PACKET_ID_CHANNELREFERENCES;
    }

    /// <summary>
    /// Command codes by the later protocol's names: the login's start (its result ends the start,
    /// before the password response), the password response (the login without a PIN) and the PIN response (the login
    /// with one), the file commands and the local-time request the host sends often.
    /// </summary>
    public enum LorvitorCommand : uint
    {
        GetCapabilitiesCmd = LorvitorDeviceConstants.REC_COMMAND_STARTLOGIN,
        LoginCmd = LorvitorDeviceConstants.REC_COMMAND_PASSWORDCHALLENGERESPONCE,
        AuthLoginCmd = LorvitorDeviceConstants.REC_COMMAND_PINCHALLENGERESPONCE,
        GetFileCmd = LorvitorDeviceConstants.REC_COMMAND_GETFILE,
        PutFileCmd = LorvitorDeviceConstants.REC_COMMAND_PUTFILE,
        KeepAliveCmd = LorvitorDeviceConstants.REC_COMMAND_REQUESTLOCALTIME
    }

    /// <summary>
    /// The vendor info's encoding id for unencoded data.
    /// </summary>
    public static class LorvitorPacketVendorInfoEncoding
    {
        public const byte NoEncodingId = 0;
    }

    /// <summary>
    /// Device state bits (LorvitorPacketDeviceState.State); Calibrating is a later bit this protocol never sets.
    /// </summary>
    [System.Flags]
    public enum QuadeZotate : uint
    {
        Recording = LorvitorDeviceConstants.REC_DEVICESTATE_RECORDING,
        Streaming = LorvitorDeviceConstants.REC_DEVICESTATE_STREAMING,
        BatteryCritical = LorvitorDeviceConstants.REC_DEVICESTATE_BATTERYCRITICAL,
        FlashFull = LorvitorDeviceConstants.REC_DEVICESTATE_FLASHFULL,
        Calibrating = 0x400
    }

    /// <summary>
    /// Later device state bits the online event manager reports (none of them set by this protocol).
    /// </summary>
    [System.Flags]
    public enum QuadeZotateFlags : uint
    {
        LowPower = 0x800,
        Overheat = 0x1000,
        Impedance_KillSwitches = 0x2000,
        Impedance_KillSwitches2 = 0x4000,
        Impedance_KillSwitches3 = 0x8000
    }

    /// <summary>
    /// The device state's impedance level bits: the impedance signal is streamed.
    /// </summary>
    [System.Flags]
    public enum LorvitorImpedanceLevel : uint
    {
        Streaming = 0x02
    }

    /// <summary>
    /// Command codes carried in a command (SerialPortOut) packet, by the names LorvitorPacketBuilder
    /// uses; the values are LorvitorDeviceConstants' REC_COMMAND_* codes.
    /// </summary>
    public enum LorvitorPacketCommandType : uint
    {
        StartStream = LorvitorDeviceConstants.REC_COMMAND_STARTSTREAM,
        StopStream = LorvitorDeviceConstants.REC_COMMAND_STOPSTREAM,
        SetReference = LorvitorDeviceConstants.REC_COMMAND_SETREFERENCE,
        StartRecording = LorvitorDeviceConstants.REC_COMMAND_STARTRECORDING,
        StopRecording = LorvitorDeviceConstants.REC_COMMAND_STOPRECORDING,
        FileRequest = LorvitorDeviceConstants.REC_COMMAND_GETFILE,
        FilePut = LorvitorDeviceConstants.REC_COMMAND_PUTFILE,
        Signin = LorvitorDeviceConstants.REC_COMMAND_STARTLOGIN,
        ChallengeResponse = LorvitorDeviceConstants.REC_COMMAND_PASSWORDCHALLENGERESPONCE,
        PinEapTlsResponse = LorvitorDeviceConstants.REC_COMMAND_PINCHALLENGERESPONCE,
        SetTimestamp = LorvitorDeviceConstants.REC_COMMAND_SETTIME,
        VendorSpecificBlobOut = LorvitorDeviceConstants.REC_COMMAND_INSERTBINARYLARGEOBJECT,
        StartTestSignals = LorvitorDeviceConstants.REC_COMMAND_STARTTESTSIGNAL,
        StopTestSignals = LorvitorDeviceConstants.REC_COMMAND_STOPTESTSIGNAL,
        SetImpedanceLevel = LorvitorDeviceConstants.REC_COMMAND_SETIMPEDANCESIGNALLEVEL,
        SetFriendlyName = LorvitorDeviceConstants.REC_COMMAND_SETFRIENDLYNAME,
        StartRecordAndStream = LorvitorDeviceConstants.REC_COMMAND_STARTRECORDANDSTREAM,
        StopRecordAndStream = LorvitorDeviceConstants.REC_COMMAND_STOPRECORDANDSTREAM,
        RequestChannelInfo = LorvitorDeviceConstants.REC_COMMAND_REQUESTCHANNELINFO
    }
}
