/*
 * Turns a received raw container into a typed packet object by switching on its packet type and
 * handing the container to the matching class's constructor, which reads its own fields.
 * Serial-port-out containers get a second dispatch on a command type byte inside the payload,
 * which yields a command packet. Unknown packet or command types produce null rather than an
 * exception, so callers must check the result.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport.Common.Packets
{
    public class LorvitorPacketBuilder
    {
        /// <summary>
        /// Static factory that maps rawData.PacketType to one packet class and returns it typed as
        /// the base class. Callers must test or cast the result to reach type-specific fields such
        /// as channel samples or blob contents.
        /// </summary>
        public static LorvitorPacket BuildPacket(LorvitorRawDataContainer rawData)
        {
            // Stays null when no case matches, which is how an unrecognised packet type is
            // reported.
            LorvitorPacket packet = null;

            // PacketType is compared against the enum values cast to uint, so a type number the
            // switch does not list falls through to default.
            switch (rawData.PacketType)
            {
                case (uint)LorvitorPacketType.FormatVersion:
                    packet = new LorvitorPacketFileHeader(rawData);
                    break;
                case (uint)LorvitorPacketType.Keyframe:
                    packet = new LorvitorPacketKeyframe(rawData);
                    break;
                // Parsed by the container constructor into the byte counter, the channel id and
                // the sample bytes.
                case (uint)LorvitorPacketType.ChannelData:
                    packet = new LorvitorPacketChannelData(rawData);
                    break;
                case (uint)LorvitorPacketType.ChannelInfo:
                    packet = new LorvitorPacketChannelInfo(rawData);
                    break;
                case (uint)LorvitorPacketType.Connected:
                    packet = new LorvitorPacketConnected(rawData);
                    break;
                case (uint)LorvitorPacketType.Disconnected:
                    packet = new LorvitorPacketDisconnected(rawData);
                    break;
                case (uint)LorvitorPacketType.Timestamp:
                    packet = new LorvitorPacketTimestamp(rawData);
                    break;
                case (uint)LorvitorPacketType.ChannelQuality:
                    packet = new LorvitorPacketChannelQuality(rawData);
                    break;
                case (uint)LorvitorPacketType.StudyQuality:
                    packet = new LorvitorPacketStudyQuality(rawData);
                    break;
                case (uint)LorvitorPacketType.Event:
                    packet = new LorvitorPacketEvent(rawData);
                    break;
                case (uint)LorvitorPacketType.RecordId:
                    packet = new LorvitorPacketRecordId(rawData);
                    break;
                // A FileRequest packet type yields LorvitorPacketFile. The command of the same
                // name under SerialPortOut yields a get-file command in BuildCommandPacket
                // instead.
                case (uint)LorvitorPacketType.FileRequest:
                    packet = new LorvitorPacketFile(rawData);
                    break;
                case (uint)LorvitorPacketType.CommandResult:
                    packet = new LorvitorPacketCommandResult(rawData);
                    break;
                case (uint)LorvitorPacketType.DeviceState:
                    packet = new LorvitorPacketDeviceState(rawData);
                    break;
                case (uint)LorvitorPacketType.SerialPortInfo:
                    packet = new LorvitorPacketSerialPortInfo(rawData);
                    break;
                case (uint)LorvitorPacketType.LoginPrompt:
                    packet = new LorvitorPacketLoginPrompt(rawData);
                    break;
                case (uint)LorvitorPacketType.PasswordPeapChallenge:
                    packet = new LorvitorPacketPasswordChallenge(rawData);
                    break;
                case (uint)LorvitorPacketType.PinEapTlsRequest:
                    packet = new LorvitorPacketPinChallenge(rawData);
                    break;
                // Parsed by the container constructor, which reads the 8-byte time and treats the
                // rest as the blob.
                case (uint)LorvitorPacketType.VendorSpecificBlobIn:
                    packet = new LorvitorPacketBinaryLargeObject(rawData);
                    break;
                case (uint)LorvitorPacketType.ChannelReferences:
                    packet = new LorvitorPacketChannelReferences(rawData);
                    break;
                case (uint)LorvitorPacketType.SerialPortOut:
                    // SerialPortOut carries a command rather than a plain packet, so the command
                    // type inside the payload decides the class. The result here may also be null.
                    packet = BuildCommandPacket(rawData);
                    break;
                case (uint)LorvitorPacketType.LocalClock:
                    packet = new LorvitorPacketLocalTime(rawData);
                    break;
                case (uint)LorvitorPacketType.VendorInfo:
                    packet = new LorvitorPacketVendorInfo(rawData);
                    break;
                case (uint)LorvitorPacketType.Debug:
                    packet = new LorvitorPacketDebug(rawData);
                    break;
                // Unlisted types, including any the enum defines but this switch omits, leave
                // packet null.
                default:
                    break;
            }

            return packet;
        }

        /// <summary>
        /// Reads the command type from the payload's second byte, rewinds the container, and then
        /// constructs the matching command class, which parses the payload from its start.
        /// </summary>
        private static LorvitorPacketCommand BuildCommandPacket(LorvitorRawDataContainer rawData)
        {
            LorvitorPacketCommand command = null;

            // The first byte is skipped and the command type is read from the second
            var ignored = rawData.ReadUnsignedByte();
            // Only the second byte selects the command. It is widened to uint for comparison, so a
            // payload whose second byte is 2 selects the enum member with value 2.
            uint commandType = rawData.ReadUnsignedByte();

            // Seek(0) undoes the two peek reads, so each command constructor sees the payload from
            // its first byte, including the type byte it may read itself. Without it, the
            // constructor would start two bytes in.
            rawData.Seek(0);

            // commandType comes from a single byte, so only enum members from 0 to 255 can ever
            // match.
            switch (commandType)
            {
                case (uint)LorvitorPacketCommandType.StartStream:
                    command = new Commands.LorvitorPacketCommandStartStream(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StopStream:
                    command = new Commands.LorvitorPacketCommandStopStream(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StartRecording:
                    command = new Commands.LorvitorPacketCommandStartRecording(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StopRecording:
                    command = new Commands.LorvitorPacketCommandStopRecording(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.SetReference:
                    command = new Commands.LorvitorPacketCommandSetReference(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.FileRequest:
                    command = new Commands.LorvitorPacketCommandGetFile(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.FilePut:
                    command = new Commands.LorvitorPacketCommandPutFile(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.Signin:
                    command = new Commands.LorvitorPacketCommandStartLogin(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.ChallengeResponse:
                    command = new Commands.LorvitorPacketCommandPasswordChallengeResponse(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.PinEapTlsResponse:
                    command = new Commands.LorvitorPacketCommandPinChallengeResponse(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.SetTimestamp:
                    command = new Commands.LorvitorPacketCommandSetTime(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.VendorSpecificBlobOut:
                    command = new Commands.LorvitorPacketCommandInsertBinaryLargeObject(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.SetImpedanceLevel:
                    command = new Commands.LorvitorPacketCommandSetImpedanceSignalLevel(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.SetFriendlyName:
                    command = new Commands.LorvitorPacketCommandSetFriendlyName(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StartRecordAndStream:
                    command = new Commands.LorvitorPacketCommandStartRecordAndStream(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StopRecordAndStream:
                    command = new Commands.LorvitorPacketCommandStopRecordAndStream(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StartTestSignals:
                    command = new Commands.LorvitorPacketCommandStartTestSignal(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.StopTestSignals:
                    command = new Commands.LorvitorPacketCommandStopTestSignal(rawData);
                    break;
                case (uint)LorvitorPacketCommandType.RequestChannelInfo:
                    command = new Commands.LorvitorPacketCommandRequestChannelInfo(rawData);
                    break;
                // An unknown command type returns null, which BuildPacket passes straight to its
                // caller.
                default:
                    break;
            }

            return command;
        }
    }
}
