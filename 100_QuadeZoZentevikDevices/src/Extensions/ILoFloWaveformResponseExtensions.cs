/*
 * Extension predicates that classify LoFlo waveform responses by their concrete type, DPI and
 * payload bytes. IsZeroRequired and HasError check the DPI and the payload length before indexing
 * Payload, so a short payload gives false rather than an exception.
 */
using System;
using Lorvitor.ComponentModel;
using QuadeZo.ZentevikDevices.Models;
using QuadeZo.ZentevikDevices.Models.Responses;
using Lorvitor.CommonStrings;
using System.Linq;

namespace QuadeZo.ZentevikDevices.Extensions
{
    public static class ILoFloWaveformResponseExtensions
    {
        public static bool IsZeroInProgress(this ILoFloWaveformResponse response)
        {
            var co2Response = response as LoFloCo2WaveformResponse;
            if (co2Response == null)
                return false;
            // Only CO2 waveform responses can report this. A Co2 value of exactly -10.0, within
            // double.Epsilon, counts as in progress.
            return Math.Abs(co2Response.Co2 - -10.0) < double.Epsilon;
        }

        public static bool IsZeroRequired(this ILoFloWaveformResponse response)
        {
            // This is an exact comparison, and it returns true without reading the payload.
            if (response.EtCo2 == 0.0)
                return true;

            // Only DPI 1 responses with a non-zero payload of at least five bytes carry the status
            // bytes read below.
            if (!response.ContainsCo2Status() || response.Payload.Length < 5)
                return false;

            // A fifth byte of 0x07 is enough on its own. Otherwise bit 3 of byte 0 or byte 1
            // decides.
            if (response.Payload[4] == 0x07)
                return true;
            var byte1 = response.Payload[0];
            var byte2 = response.Payload[1];
            return byte1.IsBitSet(3) || byte2.IsBitSet(3);
        }

        public static bool HasError(this ILoFloWaveformResponse response, LoFloError error)
        {
            // The length check keeps ByteNr a valid index. For example, ByteNr 3 needs at least
            // four payload bytes.
            if (response.Dpi != error.Dpi || response.Payload.Length <= error.ByteNr)
                return false;

            var errorByte = response.Payload[error.ByteNr];
            return error.ByteSetFunc(errorByte);
        }

        public static bool ContainsCo2Status(this ILoFloWaveformResponse response)
        {
            // Bytes are never negative, so the sum is positive only when some byte is non-zero. An
            // all-zero payload counts as carrying no status.
            return response.Dpi == 1 &&
                   response.Payload.Sum(b => b) > 0;
        }

        public static bool ContainsHardwareStatus(this ILoFloWaveformResponse response)
        {
            return response.Dpi == 7 &&
                   response.Payload.Sum(b => b) > 0;
        }
    }
}
