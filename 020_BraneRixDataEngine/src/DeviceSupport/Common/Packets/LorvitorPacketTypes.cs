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
        // the later protocol's reset-encryption packet (its code in no part): past the one-byte wire type, so none arrives
        ResetEncryption = 0x100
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
