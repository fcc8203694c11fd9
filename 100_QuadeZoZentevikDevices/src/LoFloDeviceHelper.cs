/*
 * Builds and checks the device's serial frames: command byte, byte count, payload and a seven-bit
 * checksum. Payload bytes carry seven-bit values because a set high bit marks a command byte.
 */
using System;
using QuadeZo.ZentevikDevices.Extensions;

namespace QuadeZo.ZentevikDevices
{
    using Models;
    using Models.Responses;

    public static partial class LoFloDeviceHelper
    {
        public static readonly byte[] DefaultGasCompensation = { 11, 0, 0, 0, 0 };

        public static byte CalculateChecksum(LoFloConstants.Command command, byte nbf, params byte[] data)
        {
            var checkSumValue = (byte)command;
            checkSumValue += nbf;

            foreach (var b in data)
            {
                checkSumValue += b;
            }

            // Two's complement of the byte sum, masked to seven bits, so a frame's bytes add up to
            // a multiple of 128: for a sum of 10, ~10 + 1 = 246, masked to 118, and 10 + 118 =
            // 128.
            checkSumValue = (byte)~checkSumValue;
            checkSumValue++;
            checkSumValue &= 0x7f;

            return checkSumValue;
        }

        public static byte[] CreateCommand(LoFloConstants.Command command, params byte[] data)
        {
            // The count covers payload plus checksum: a two-byte payload gives a count of 3 and a
            // five-byte frame.
            var nbf = (byte)(Buffer.ByteLength(data) + 1);
            var checkSum = CalculateChecksum(command, nbf, data);
            var bytes = new byte[Buffer.ByteLength(data) + 3];
            bytes[0] = (byte)command;
            bytes[1] = nbf;
            Buffer.BlockCopy(data, 0, bytes, 2, Buffer.ByteLength(data));
            bytes[bytes.Length - 1] = checkSum;

            return bytes;
        }

        public static bool HasValidCheckSum(byte[] buffer)
        {
            var length = buffer.Length;
            if (buffer.Length < length || length <= 0)
            {
                return false;
            }

            var checkSum = buffer[0];
            int index = 1;

            // Only the first byte may have its high bit set; a later one invalidates the frame.
            for (--length; length > 0; --length)
            {
                if (IsCommandByte(buffer[index]))
                {
                    return false;
                }

                checkSum += buffer[index];
                ++index;
            }

            checkSum &= 0x7f;

            return checkSum == 0;
        }

        public static double ConvertWaveformBytesToValue(byte wb1, byte wb2)
        {
            // Two seven-bit bytes form one value, offset by 1000 and scaled by 100: bytes 10 and
            // 20 give 1300, then 3.0.
            return (((128 * wb1) + wb2) - 1000) /
                   100d;
        }

        public static bool IsCommandByte(byte b)
        {
            return b > 127;
        }

        public static byte[] BarometricPressureBytes(int pressure)
        {
            return new[]
            {
                (byte)1, (byte)((pressure / 128) & 127),
                (byte)(pressure & 127)
            };
        }
    }
}
