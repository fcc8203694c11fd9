/*
 * Every parse failure a packet can report. None is zero and the rest take implicit values in
 * declaration order, so inserting a member renumbers all that follow. Members cover framing (start
 * and end characters, byte counts, CRC), status, NACK and ID response fields, read-response
 * checks, and EDF header faults.
 */
namespace QuadeZo.ObtaVo.Models
{
    public enum PacketErrorEnum
    {
        None = 0,

        IncorrectPayloadLength,
        StartCharacterFoundInPacket,
        EndCharacterFoundInPacket,
        EndCharacterNotLocatedWhereItShouldHaveBeen,
        TestDataNull,
        UnableToParseFirmwareVersion,
        InvalidStatusResponseState,
        InvalidStatusResponseCable,
        InvalidStatusResponsePeriphByte,
        InvalidStatusResponseConnectecPeriph,
        InvalidStatusResponseEMStatus,
        InvalidStatusResponsePeriphState,

        InvalidNackState,
        InvalidNackPeriphState,
        InvalidNackErrorCode,
        InvalidAckPacketType,
        InvalidProgramStatusAction,
        InvalidPeriphIdResponseVersion,
        DataReceivedOutsideOfValidPacket,
        PacketByteCountBelowMin,
        BadCrc,
        InvalidIdResponseFirmwareVersion,
        InvalidIdResponseSecondaryFirmwareVersion,
        InvalidIdResponseBootloaderVersion,
        InvalidIdResponseSecondaryBootloaderVersion,
        InvalidDiagResponseCommand,

        EndCharacterNotFound,
        StartCharacterNotFound,
        InvalidPacketType,
        InvalidParamBlock,
        InvalidPacketDataType,
        InvalidPacketDataResolution,
        InvalidDataTypeAndResolutionCombo,
        /// <summary>
        /// Set by each EDF signal read response when ByteCount is not Index times the field width
        /// plus five.
        /// </summary>
        PacketByteCountMismatch,
        EDFHeaderDateTimeCorrupted,
        EDFInvalidHeaderSize,
        InvalidIndex
    }
}
