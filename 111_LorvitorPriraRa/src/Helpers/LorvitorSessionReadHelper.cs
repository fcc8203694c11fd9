/*
 * Decodes raw byte buffers into scaled doubles and transforms sample arrays. ReadSamples picks a
 * decoder by data format and writes into the caller's array. ApplyFunction replaces each element
 * in place with the evaluator's result. The mu-law path hands the bytes to the audio reader's
 * converter and then applies scale and offset in a second pass.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa.Audio;
using Lorvitor.PriraRa.Legacy;
using static BraneRix.SignalProcessing.FunctionParsing.ValueFunctionParser;

namespace Lorvitor.PriraRa.Helpers
{
    public static partial class LorvitorSessionReadHelper
    {
        public static void ReadSamples(DataFormat dataFormat, double[] sampleArray, byte[] data, double scale, double offset)
        {
            // Struct and any format not listed both go to ReadEmptySamples, so an unrecognised
            // format does not throw here.
            switch (dataFormat)
            {
                case DataFormat.Int16:
                    ReadInt16Samples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.Int24:
                    ReadInt24Samples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.Int32:
                    ReadInt32Samples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.Float:
                    ReadSingleSamples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.Double:
                    ReadDoubleSamples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.UInt16:
                    ReadUInt16Samples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.UInt24:
                    ReadUInt24Samples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.UInt32:
                    ReadUInt32Samples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.UByte:
                    ReadUByteSamples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.Byte:
                    ReadByteSamples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.Struct:
                    ReadEmptySamples(sampleArray, data, scale, offset);
                    break;
                case DataFormat.ByteMuLaw:
                    ReadMuLawSamples(sampleArray, data, scale, offset);
                    break;
                default:
                    ReadEmptySamples(sampleArray, data, scale, offset);
                    break;
            }
        }

        /// <summary>
        /// Any exception from the evaluator is swallowed, so values before the failing element are
        /// already replaced and the rest keep their old values.
        /// </summary>
        public static unsafe void ApplyFunction(double[] sampleArray, ValueFunctionEvaluator evaluator)
        {
            try
            {
                int length = sampleArray.Length;
                // An empty array returns before it is pinned.
                if (length == 0) return;
                fixed (double* tempSignalPtr = sampleArray)
                {
                    double* tempSignalPtr2 = tempSignalPtr;
                    // Walks the pinned array once, writing each evaluator result back over its
                    // input; with f(x)=2x, [1, 2] becomes [2, 4].
                    while (length > 0)
                    {
                        *tempSignalPtr2 = evaluator.Eval(*tempSignalPtr2);
                        length--;
                        tempSignalPtr2++;
                    }
                }
            }
            catch { /* swallow */ }
        }

        private static void ReadMuLawSamples(double[] sampleArray, byte[] data, double scale, double offset)
        {
            // With no input bytes the caller's array is left exactly as it was.
            if (data.Length == 0) return;
            // The converter fills sampleArray straight from the bytes, and the loop below then
            // rescales those values in place.
            LorvitorAudioSessionReader.ConvertAudioSamples(data, sampleArray);
            for (var i = 0; i < sampleArray.Length; i++)
            {
                // Scale is applied before offset is added, so 0.5 with scale 2 and offset 1 gives
                // 2.0; this path adds the offset, while the legacy sessions subtract theirs.
                sampleArray[i] = sampleArray[i] * scale + offset;
            }
        }
    }
}
