/*
 * Aligns successive TxLink2 signal packages on the device clock and fills gaps. Process compares
 * the new package's device time with the info from the previous package and returns null when the
 * timing is inconsistent. Otherwise it returns a start time on the PC clock, the samples with
 * missing ones padded by repeating the previous last sample, and the info to pass in next time.
 */
using System;
using System.Linq;
using log4net;

namespace BraneRix.Devices.ResMedDevices
{
    public class TxLink2PaddingProcessor
    {
        private const double MaximumSampleJump = 1.8;
     
        private static ILog _logger = LogManager.GetLogger(typeof(TxLink2PaddingProcessor));

        private readonly string _signalName;
        private readonly double _expectedIntervalInMilliseconds;
        private readonly TimeSpan _maximumDelay;

        public TxLink2PaddingProcessor(string signalName, double expectedIntervalInMilliseconds, double maximumDelayInMilliseconds)
        {
            if (expectedIntervalInMilliseconds <= 0 || maximumDelayInMilliseconds <= 0) throw new ArgumentException("Inputs to constructor must be positive");

            _signalName = signalName;
            _expectedIntervalInMilliseconds = expectedIntervalInMilliseconds;
            _maximumDelay = TimeSpan.FromMilliseconds(maximumDelayInMilliseconds);
        }

        public (DateTime, double[], TxLink2SignalDataPackageInfo)? Process(DateTime deviceTime, DateTime pcTime, double?[] samples, TxLink2SignalDataPackageInfo lastPackage)
        {
            if (samples == null)
            {
                return null;
            }
            // Null sample entries become 0.
            var doubleSamples = samples.Select(x => x.GetValueOrDefault()).ToArray();

            var elapsed = deviceTime - lastPackage?.DeviceTime;
            // Rejects the package when the gap beyond the previous package's own span, (N-1)
            // intervals, exceeds the maximum delay.
            if (elapsed != null && elapsed - TimeSpan.FromMilliseconds((lastPackage.NumberOfSamples - 1) * _expectedIntervalInMilliseconds) > _maximumDelay)
            {
                return null;
            }

            var skippedSamples = 0;
            if (elapsed != null)
            {
                // A gap of up to 1.8 intervals counts as no loss. A longer gap must be within 0.1
                // of a whole number of intervals. Example: 40 ms interval, previous package of 5
                // samples, 400 ms elapsed: 400/40 − 1 = 9, so 9 + 1 − 5 = 5 padding samples.
                if (elapsed.Value.TotalMilliseconds > MaximumSampleJump * _expectedIntervalInMilliseconds)
                {
                    var doubleSkippedSamples = elapsed.Value.TotalMilliseconds / _expectedIntervalInMilliseconds - 1;
                    var integerSkippedSamples = (int)Math.Round(doubleSkippedSamples);
                    var skippedSamplesError = Math.Abs(doubleSkippedSamples - integerSkippedSamples);
                    if (skippedSamplesError < -0.1 || +0.1 < skippedSamplesError)
                    {
                        return null;
                    }
                    skippedSamples = integerSkippedSamples + 1 - lastPackage.NumberOfSamples;
                }
            }
            // Moves the start back by the padding, so the first real sample keeps pcTime.
            var corrected = pcTime.AddMilliseconds(-skippedSamples * _expectedIntervalInMilliseconds);
            // Records the unpadded count and the last real sample for the next call.
            var package = new TxLink2SignalDataPackageInfo(deviceTime, pcTime, doubleSamples.Length, doubleSamples.Last());

            var returnSamples = lastPackage == null ? doubleSamples : new double[skippedSamples + doubleSamples.Length];
            if (lastPackage != null)
            {
                for (int i = 0; i < skippedSamples; i++)
                {
                    returnSamples[i] = lastPackage.LastSample;
                }
                Array.Copy(doubleSamples, 0, returnSamples, skippedSamples, doubleSamples.Length);
            }
            if (skippedSamples > 0)
            {
                _logger.Info($"Padded {_signalName} by {skippedSamples} samples at {corrected:HH:mm:ss.fff}");
            }
            return (corrected, returnSamples, package);
        }
    }
}
