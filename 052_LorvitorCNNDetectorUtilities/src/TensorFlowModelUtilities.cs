/*
 * Turns a sleep-stage classifier's per-epoch probability vectors into markers, fills and shifts
 * the float buffers that feed the model, and handles the model's files on disk. Callers share one
 * predictions list and one failed-epoch set across these methods. CreateSleepStageEvent and
 * HandleErrorInSignal each append exactly one vector per epoch, so list index equals epoch index,
 * and Smooth relies on that. Smooth runs Viterbi decoding with a transition matrix read by
 * LoadTransitionMatrix. CopyModelFiles writes embedded resources into a new random temp folder,
 * which CleanupModel later deletes recursively.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Lorvitor.CNNDetectorUtilities
{
    public static class TensorFlowModelUtilities
    {
        /// <summary>
        /// Viterbi decoding over log probabilities: v holds the best path score ending in each
        /// stage, and psi records that path's predecessor. Only non-failed epochs whose decoded
        /// stage differs from their raw argmax get a marker, so the result holds corrections and
        /// not a full hypnogram. Each prediction and each transition row needs sleepEvents.Length
        /// entries.
        /// </summary>
        public static List<Marker> Smooth(List<float[]> predictions,
            HashSet<int> failedEpochs,
            DateTime startTime, 
            MarkerType[] sleepEvents, 
            TimeSpan epochDuration, double[][] transitionMatrix)
            
        {
            // With fewer than two epochs there is no transition to weigh.
            if (predictions.Count < 2)
            {
                return new List<Marker>();
            }

            var numberOfStages = sleepEvents.Length;
            // A zero probability becomes negative infinity, so that stage can only win if every
            // other stage is also impossible.
            var v = predictions.First().Select(p => Math.Log(p)).ToArray();

            var path = new List<int[]>();
            foreach (var currentPredictions in predictions.Skip(1))
            {
                var vCurrent = new double[numberOfStages];
                var psi = new int[numberOfStages];

                for (var j = 0; j < numberOfStages; j++)
                {
                    vCurrent[j] = double.NegativeInfinity;

                    for (int i = 0; i < numberOfStages; i++)
                    {
                        // Row i is the previous stage and column j is the next one.
                        var prob = Math.Log(transitionMatrix[i][j]) + v[i];

                        if (prob > vCurrent[j])
                        {
                            vCurrent[j] = prob;
                            psi[j] = i;
                        }
                    }
                    // The emission term for stage j is added once, after the best predecessor is
                    // chosen, since it is the same for every i.
                    vCurrent[j] += Math.Log(currentPredictions[j]);
                }
                // path ends with predictions.Count - 1 entries; entry k maps a stage at epoch k+1
                // to its best stage at epoch k.
                path.Add(psi);
                v = vCurrent;
            }
            path.Reverse();
            var list = new List<int>();

            var maxValue = v.Max();
            // IndexOf returns the first match, so ties favour the lower stage index.
            var indexOfMax = v.ToList().IndexOf(maxValue);
            list.Add(indexOfMax);
            // Backtracks from the best final stage, e.g. with 3 epochs, final stage 1, psi2[1] = 0
            // and psi1[0] = 2, list becomes [1, 0, 2] and is reversed to [2, 0, 1].
            foreach (var item in path)
            {
                list.Add(item[indexOfMax]);
                indexOfMax = item[indexOfMax];
            }

            list.Reverse();

            var sleepMarkers = new List<Marker>();

            for (var i = 0; i < predictions.Count; i++)
            {
                if (!failedEpochs.Contains(i))
                {
                    var max = Array.IndexOf(predictions[i], predictions[i].Max());
                    if (max != list[i])
                    {
                        sleepMarkers.Add(CreateSleepEvent(i, predictions[i], sleepEvents[list[i]], startTime, epochDuration, sleepEvents));
                    }
                }
            }

            return sleepMarkers;
        }
        /// <summary>
        /// The marker starts epochIndex epoch lengths after startTime, e.g. epoch 3 of 30 s starts
        /// 90 s in. It gets an overall confidence plus one confidence per stage, so sleepEvents
        /// must be at least as long as prediction.
        /// </summary>
        private static Marker CreateSleepEvent(int epochIndex, IReadOnlyList<float> prediction, MarkerType sleepStage, DateTime startTime, TimeSpan epochDuration, MarkerType[] sleepEvents)
        {
            var sleepEvent = new Marker(new Period(startTime.AddSeconds(epochIndex * epochDuration.TotalSeconds), epochDuration), sleepStage);
            var confidenceKey = Strings.Confidence;
            var numberFormatSpecifier = "F2";

            var adjustedPredictions = RoundAndAdjustPredictions(prediction, 2);

            sleepEvent.Properties.Add(confidenceKey, confidenceKey, adjustedPredictions.Max().ToString(numberFormatSpecifier));
            for (var i = 0; i < prediction.Count; i++)
            {
                sleepEvent.Properties.Add(sleepEvents[i].ToConfidenceKey(), $"{confidenceKey}: {sleepEvents[i].Classification}", adjustedPredictions[i].ToString(numberFormatSpecifier));
            }

            return sleepEvent;
        }

        /// <summary>
        /// Rounds each value and, if the rounded sum is off from 1 by more than the tolerance,
        /// moves the whole difference onto a single entry. Example with precision 2: 0.333, 0.333,
        /// 0.334 round to 0.33 each, diff is -0.01, and the largest original value, 0.334, is
        /// raised to 0.34.
        /// </summary>
        public static double[] RoundAndAdjustPredictions(IEnumerable<float> predictions, int precision = 2)
        {
            var epsilon = Math.Pow(10, -precision);
            var doublePredictions = predictions.Select(p => (double)p).ToArray();
            var rounded = doublePredictions.Select(p => Math.Round(p, precision)).ToArray();

            var diff = Math.Round(rounded.Sum() - 1, precision);
            if (Math.Abs(diff) < epsilon)
            {
                return rounded;
            }

            var indexToUpdate = -1;
            var increase = diff > 0;

            // When decreasing, double.MinValue is the most negative double, so the first value
            // always replaces it.
            var compareValue = increase ? double.MaxValue : double.MinValue;
            // When the sum is too high, the entry chosen is the smallest rounded value that is
            // still at least diff, so subtracting diff cannot push it below zero.
            Func<double, bool> compareFunctionForIncrease = value => value < compareValue && value >= diff;
            Func<double, bool> compareFunctionForDecrease = value => value > compareValue;

            var compareFunction = increase ? compareFunctionForIncrease : compareFunctionForDecrease;

            for (var i = 0; i < rounded.Length; i++)
            {
                // When raising, the largest unrounded value is chosen, which is the one rounding
                // cut most.
                var value = increase ? rounded[i] : doublePredictions[i];
                if (compareFunction(value))
                {
                    compareValue = value;
                    indexToUpdate = i;
                }
            }

            // If no entry can absorb the excess, the rounded values come back with a sum other
            // than 1.
            if (indexToUpdate == -1)
            {
                return rounded;
            }

            var newValue = rounded[indexToUpdate] - diff;
            rounded[indexToUpdate] = Math.Round(newValue, precision);
            return rounded;
        }

        public static bool CheckSignalValid(string signal, IInputStreams streams, int expectedSamplingRate, double maximumSamplingRateDifference, Action<string> logFunction)
        {
            var isValid = true;
            if (!streams.Contains(signal))
            {
                isValid = false;
                logFunction(string.Format(Strings.UnableToLocate_0_Signal, signal));
            }
            else if (Math.Abs(streams[signal].SamplingRate - expectedSamplingRate) / expectedSamplingRate > maximumSamplingRateDifference)
            {
                isValid = false;
                logFunction(string.Format(Strings.UnableToLocate_0_Signal, signal));
            }

            return isValid;
        }

        /// <summary>
        /// Each non-empty line is one row of space-separated numbers parsed with the invariant
        /// culture. A missing resource yields an empty matrix, and a doubled space yields an empty
        /// token that double.Parse rejects.
        /// </summary>
        public static double[][] LoadTransitionMatrix(string path, Func<string, Stream> getResourceStream)
        {
            var list = new List<double[]>();
            using (var resourceStream = getResourceStream(path))
            {
                if (resourceStream == null)
                {
                    return list.ToArray();
                }

                using (var streamReader = new StreamReader(resourceStream))
                {
                    string line;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        if (line != "")
                        {
                            list.Add(line.Split(' ')
                                .Select(x => double.Parse(x, CultureInfo.InvariantCulture))
                                .ToArray());
                        }
                    }
                }
            }

            return list.ToArray();
        }

        public static void CopyDataToModelInput(Dictionary<string, float[]> dataBuffer, IReadOnlyList<double> samples, string signal, int takeCount, int startIndex)
        {
            var buffer = dataBuffer[signal];
            // When one sample is short, the last sample is written into the final slot as well,
            // e.g. takeCount 256 with 255 samples copies 255 values and repeats samples[254] at
            // offset 255.
            if (samples.Count == takeCount - 1)
            {
                takeCount--;
                buffer[startIndex + takeCount] = (float)samples.Last();
            }

            for (int j = 0; j < takeCount; j++)
            {
                buffer[startIndex + j] = (float)samples[j];
            }
        }

        public static void MoveDataOneEpochBack(Dictionary<string, float[]> dataBuffer, string signal, int samplesPerEpoch)
        {
            var buffer = dataBuffer[signal];
            // The copy runs forward and reads ahead of where it writes, so no value is overwritten
            // before it is moved. The final epoch's slots keep their old values until new data is
            // copied in.
            var stop = buffer.Length - samplesPerEpoch;
            for (var j = 0; j < stop; j++) //move one epoch back
            {
                buffer[j] = buffer[j + samplesPerEpoch];
            }
        }

        public static void HandleErrorInSignal(int epochsEffected, int numberOfStages, int epochIndex, List<float[]> predictions, HashSet<int> failedEpochs)
        {
            // A uniform vector keeps the predictions list aligned with epoch indices while giving
            // Viterbi no preference for that epoch.
            var uniformlyDistributedPrediction = new float[numberOfStages];
            for (var i = 0; i < numberOfStages; i++)
            {
                uniformlyDistributedPrediction[i] = 1f / numberOfStages;
            }

            predictions.Add(uniformlyDistributedPrediction);

            // Marks a window centred on the epoch, e.g. index 10 with 3 affected epochs marks 8
            // through 12; start may be negative.
            var start = epochIndex - (epochsEffected - 1);
            var end = epochIndex + (epochsEffected - 1);
            for (var j2 = start; j2 <= end; j2++)
            {
                failedEpochs.Add(j2);
            }
        }

        public static Marker CreateSleepStageEvent(float[] prediction, int epochIndex, List<float[]> predictions, HashSet<int> failedEpochs, DateTime startTime, TimeSpan epochDuration, MarkerType[] sleepEvents)
        {
            // The prediction is stored even for a failed epoch so later indices stay aligned; only
            // the returned marker is withheld.
            predictions.Add(prediction);

            var sleepStage = sleepEvents[Array.IndexOf(prediction, prediction.Max())];
            var sleepEvent = CreateSleepEvent(epochIndex, prediction, sleepStage, startTime, epochDuration, sleepEvents);
            if (!failedEpochs.Contains(epochIndex))
            {
                return sleepEvent;
            }

            return null;
        }

        public static void CleanupModel(string location)
        {
            Directory.Delete(location, true);
        }

        public static string CopyModelFiles(List<(string file, string path)> modelFiles, Func<string, Stream> getResourceStreamDelegate)
        {
            // The returned path is the random parent folder. Model files land there, each in its
            // own subfolder where its name gives one ("variables" is always created).
            var tempPath = CreateTempPathWithSubfolder("variables");

            foreach (var modelFile in modelFiles)
            {
                var (modelFileName, modelFilePath) = modelFile;
                var destination = Path.Combine(tempPath, modelFileName);
                // File names that include subfolders need their directories created first.
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                using (var stream = getResourceStreamDelegate(modelFilePath))
                {
                    if (stream == null)
                    {
                        // The temp folder and any files already copied stay on disk when this
                        // throws.
                        throw new Exception("Could not load TensorFlow model");
                    }

                    using (var fileStream = new FileStream(destination, FileMode.Create, FileAccess.Write, FileShare.Read))
                    {
                        stream.CopyTo(fileStream);
                        fileStream.Close();
                    }
                }
            }

            return tempPath;
        }

        public static string CreateTempPathWithSubfolder(string subfolder)
        {
            var path = Path.GetTempPath();
            // get a temporary random folder
            path = Path.Combine(path, Path.GetRandomFileName().Replace(".", ""));
            var subfolderPath = Path.Combine(path, subfolder);

            try
            {
                Directory.CreateDirectory(path);
                Directory.CreateDirectory(subfolderPath);
            }
            catch
            {
                // Callers get an empty string instead of an exception when creating either folder
                // fails.
                return string.Empty;
            }

            return path;
        }
    }
}
