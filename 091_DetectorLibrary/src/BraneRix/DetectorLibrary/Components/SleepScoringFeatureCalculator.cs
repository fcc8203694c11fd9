/*
 * Turns a set of named signal streams into one fixed-length feature vector. Each stream with a
 * known sampling rate is cut into 2 s windows that start 1 s apart. For every window a 51-value
 * row is built: log band powers and band-power ratios from Welch spectra, chin variance,
 * correlation and skewness, spectral edges, an amplitude fraction, ECG RMS and a spectral slope.
 * The rows are then split into a first and a second half, and each column is summarised by means,
 * half-means and maxima, giving 126 values. The constructor must run first, because it builds the
 * band list, the stream aliases, the feature map and the column order that every later step
 * indexes into.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Spectral;
using BraneRix.SignalProcessing.Windowing;
using SignalProcessingIpp;
using WindowType = BraneRix.SignalProcessing.Windowing.WindowType;

namespace BraneRix.DetectorLibrary.Components
{
    public class SleepScoringFeatureCalculator
    {
        /// <summary>
        /// Maps each feature-map key to the stream that is actually read for it, as chosen by
        /// SetAliases.
        /// </summary>
        private readonly Dictionary<string, string> _aliases;

        /// <summary>
        /// List positions are the indices that the PowerBands constants pick out of a
        /// CalculatePowerbands result, so this order must stay in step with those constants.
        /// </summary>
        private readonly List<PowerbandInfo> _powerbands = new List<PowerbandInfo>();
        private readonly Dictionary<string, double> _samplingRates;
        /// <summary>
        /// Per stream key, the band-index lists that become row columns: a pair gives
        /// log(first/second power) and a single gives log power. All entries together fill 41
        /// columns, and CalculatePreliminaryFeatures adds 10 more, which is why rows are 51 wide.
        /// </summary>
        private readonly Dictionary<string, List<List<int>>> _featureMap = new Dictionary<string, List<List<int>>>();
        /// <summary>
        /// Row columns that TransformFeatures summarises with half-means or maxima instead of a
        /// plain mean; their values are set in CreateFeatureMap.
        /// </summary>
        private List<int> _logPowerbandIndices = new List<int>();
        private List<int> _logNumeratorIndices = new List<int>();
        private List<int> _skewedPowerbandIndices = new List<int>();
        private List<int> _unskewedPowerbandIndices = new List<int>();
        /// <summary>
        /// Permutation of row columns 0–50 that fixes the order of the TransformFeatures output.
        /// </summary>
        private int[] _powerbandIndices;
        /// <summary>
        /// Each stream is downsampled by this factor before its spectrum is taken, so every band,
        /// edge and slope calculation uses fs divided by it.
        /// </summary>
        private int _downsamplingFactor;

        public SleepScoringFeatureCalculator(Dictionary<string, double> samplingRates, List<string> invalidStreams, int downsamplingFactor = 1)
        {
            // The dictionary is held by reference, so later changes to it by the caller affect
            // batching and spectra.
            _samplingRates = samplingRates;
            _downsamplingFactor = downsamplingFactor;
            _aliases = SetAliases(invalidStreams);
            CreatePowerbands();
            CreateFeatureMap();
        }

        /// <summary>
        /// Each key resolves to the first candidate in its list that appears in invalidStreams. For
        /// example, with {E2_M1, PZ_F4_M2}, E1_M2 resolves to E2_M1 and PZ_F4_M1 resolves to
        /// PZ_F4_M2. If none of a key's candidates is in the list, First throws
        /// InvalidOperationException, and the constructor does not catch it.
        /// </summary>
        public Dictionary<string, string> SetAliases(List<string> invalidStreams)
        {
            return new Dictionary<string, string>()
            {
                { "PZ_F4_M1", new List<string> { "PZ_F4_M1", "PZ_F4_M2" }.First(invalidStreams.Contains) },
                { "PZ_F4_M2", new List<string> { "PZ_F4_M2", "PZ_F4_M1" }.First(invalidStreams.Contains) },
                { "E1_M2", new List<string> { "E1_M2", "E2_M1", "PZ_F4_M1", "PZ_F4_M2" }.First(invalidStreams.Contains) },
                { "E2_M1", new List<string> { "E2_M1", "E1_M2", "PZ_F4_M2", "PZ_F4_M1" }.First(invalidStreams.Contains) }
            };
        }

        private void CreatePowerbands()
        {
            // Regular powerbands
            _powerbands.Add(new PowerbandInfo() { Low = 0.5, High = 4, Name = "Delta" });
            // Bands overlap on purpose: Delta1 and Delta2 split Delta, and All spans 0.5–40 Hz, so
            // the sub-bands and All can serve as ratio denominators.
            _powerbands.Add(new PowerbandInfo() { Low = 0.5, High = 2, Name = "Delta1" });
            _powerbands.Add(new PowerbandInfo() { Low = 2, High = 4, Name = "Delta2" });
            _powerbands.Add(new PowerbandInfo() { Low = 4, High = 8, Name = "Theta" });
            _powerbands.Add(new PowerbandInfo() { Low = 4, High = 6, Name = "Theta1" });
            _powerbands.Add(new PowerbandInfo() { Low = 6, High = 8, Name = "Theta2" });
            _powerbands.Add(new PowerbandInfo() { Low = 8, High = 12, Name = "Alpha" });
            _powerbands.Add(new PowerbandInfo() { Low = 12, High = 16, Name = "Sigma" });
            _powerbands.Add(new PowerbandInfo() { Low = 12, High = 14, Name = "Sigma1" });
            _powerbands.Add(new PowerbandInfo() { Low = 14, High = 16, Name = "Sigma2" });
            _powerbands.Add(new PowerbandInfo() { Low = 16, High = 30, Name = "Beta" });
            _powerbands.Add(new PowerbandInfo() { Low = 30, High = 40, Name = "Gamma" });
            _powerbands.Add(new PowerbandInfo() { Low = 0.5, High = 40, Name = "All" });
        }

        private void CreateFeatureMap()
        {
            // The two PZ lists are identical, as are the two eye lists. When both keys alias to
            // one stream, its spectrum is computed once per window, but its features still fill
            // two column blocks.
            _featureMap.Add("PZ_F4_M2", new List<List<int>>()
            {
                new List<int> { PowerBands.Sigma, PowerBands.All},
                new List<int> { PowerBands.Beta, PowerBands.Delta},
                new List<int> { PowerBands.Delta, PowerBands.All},
                new List<int> { PowerBands.Sigma, PowerBands.Gamma},
                new List<int> { PowerBands.Theta, PowerBands.Gamma},
                new List<int> { PowerBands.Theta, PowerBands.Alpha},
                new List<int> { PowerBands.Delta},
                new List<int> { PowerBands.Theta},
                new List<int> { PowerBands.Theta1},
                new List<int> { PowerBands.Theta2},
                new List<int> { PowerBands.Alpha},
                new List<int> { PowerBands.Sigma1},
                new List<int> { PowerBands.Beta},
                new List<int> { PowerBands.Gamma },
                new List<int> { PowerBands.All}
            });
            _featureMap.Add("PZ_F4_M1", new List<List<int>>()
            {
                new List<int> { PowerBands.Sigma, PowerBands.All},
                new List<int> { PowerBands.Beta, PowerBands.Delta},
                new List<int> { PowerBands.Delta, PowerBands.All},
                new List<int> { PowerBands.Sigma, PowerBands.Gamma},
                new List<int> { PowerBands.Theta, PowerBands.Gamma},
                new List<int> { PowerBands.Theta, PowerBands.Alpha},
                new List<int> { PowerBands.Delta},
                new List<int> { PowerBands.Theta},
                new List<int> { PowerBands.Theta1},
                new List<int> { PowerBands.Theta2},
                new List<int> { PowerBands.Alpha},
                new List<int> { PowerBands.Sigma1},
                new List<int> { PowerBands.Beta},
                new List<int> { PowerBands.Gamma },
                new List<int> { PowerBands.All}
            });
            _featureMap.Add("E2_M1", new List<List<int>>()
            {
                new List<int> { PowerBands.Delta2, PowerBands.All},
                new List<int> { PowerBands.Theta, PowerBands.Alpha}
            });
            _featureMap.Add("E1_M2", new List<List<int>>()
            {
                new List<int> { PowerBands.Delta2, PowerBands.All},
                new List<int> { PowerBands.Theta, PowerBands.Alpha}
            });
            _featureMap.Add("ECG", new List<List<int>>()
            {
                new List<int> { PowerBands.Sigma1, PowerBands.All},
                new List<int> { PowerBands.Alpha, PowerBands.Gamma},
                new List<int> { PowerBands.All}
            });
            _featureMap.Add("LChin_M2", new List<List<int>>()
            {
                new List<int> {PowerBands.Delta1, PowerBands.Delta2},
                new List<int> {PowerBands.Delta, PowerBands.All}
            });
            _featureMap.Add("RChin_M1", new List<List<int>>() 
            { 
                new List<int> {PowerBands.Delta1, PowerBands.Delta2}, 
                new List<int> { PowerBands.Delta, PowerBands.All}
            });

            // Counting entries in the order they were added, the rows hold PZ_F4_M2 at 0–14,
            // PZ_F4_M1 at 15–29, E2_M1 at 30–31, E1_M2 at 32–33, ECG at 34–36, LChin_M2 at 37–38
            // and RChin_M1 at 39–40. So 10/25 are the Alpha entries, 6/21 Delta, 11/26 Sigma1 and
            // 7/22 Theta.
            _logPowerbandIndices = new List<int> { 10, 25 };
            _logNumeratorIndices = new List<int> { 6, 21 };
            _skewedPowerbandIndices = new List<int> { 11, 26 };
            _unskewedPowerbandIndices = new List<int> { 7, 22 };
            // Lists the 43 ordinary columns in ascending order, then 6, 21, 11, 26, 7, 22, 10, 25,
            // so every plain mean comes first and the special summaries come last.
            _powerbandIndices = Enumerable.Range(0, 51).Where(i => !_logPowerbandIndices.Contains(i) && !_logNumeratorIndices.Contains(i) && !_skewedPowerbandIndices.Contains(i) && !_unskewedPowerbandIndices.Contains(i)).Concat(_logNumeratorIndices).Concat(_skewedPowerbandIndices).Concat(_unskewedPowerbandIndices).Concat(_logPowerbandIndices).ToArray();
        }

        /// <summary>
        /// Returns null for empty input and for any exception along the way. That includes a
        /// missing stream key, and the case of fewer than 14 windows, where TransformFeatures
        /// returns null and the Any call on it throws.
        /// </summary>
        public double[] Calculate(Dictionary<string, double[]> data)
        {
            if (data.Any())
            {
                try
                {
                    var dataBatches = DivideIntoBatches(data);
                    var preliminaryFeatures = CalculatePreliminaryFeatures(dataBatches);
                    // Refine features
                    var finalFeatures = TransformFeatures(preliminaryFeatures);
                    // NaNs reach this point when a column is NaN in every row of a half, because
                    // TransformFeatures mean-fills only columns that are partly NaN.
                    if (finalFeatures.Any(double.IsNaN))
                        Maths.ReplaceNaN((DoubleVector)finalFeatures, 0);
                    return finalFeatures;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Windows are round(2·fs) samples and start at round(k·fs) for k = 0, 1, 2…, so they are 2
        /// s long and overlap by 1 s. For fs = 256 and 7680 samples, starts run 0, 256, … 7168,
        /// giving 29 windows. A tail shorter than one window is dropped, and streams without a
        /// sampling rate are left out.
        /// </summary>
        public Dictionary<string, List<double[]>> DivideIntoBatches(Dictionary<string, double[]> data)
        {
            var batchedData = new Dictionary<string, List<double[]>>();
            int endIndex;
            // Divide into 2 secs
            foreach (var kvPair in data)
                if (_samplingRates.ContainsKey(kvPair.Key))
                {
                    var windowSize = (int)Math.Round(2 * _samplingRates[kvPair.Key]);
                    var dataBatches = new List<double[]>();
                    var batchCount = 0;
                    for (endIndex = 0;
                        endIndex + windowSize <= kvPair.Value.Length;
                        endIndex = (int)Math.Round(batchCount * _samplingRates[kvPair.Key]))
                    {
                        var batchData = new double[windowSize];
                        for (var i = 0; i < windowSize; i++)
                            batchData[i] = kvPair.Value[endIndex + i];
                        dataBatches.Add(batchData);
                        batchCount++;
                    }

                    batchedData.Add(kvPair.Key, dataBatches);
                }

            return batchedData;
        }

        /// <summary>
        /// Every stream used below must be present in dataBatches, or a KeyNotFoundException is
        /// thrown. Min throws on an empty dictionary. Calculate turns both cases into null.
        /// </summary>
        public List<double[]> CalculatePreliminaryFeatures(Dictionary<string, List<double[]>> dataBatches)
        {
            // The shortest stream's window count makes every stream have a window at each index.
            // 14 windows of 2 s stepped by 1 s span 15 s, so fewer windows return no rows.
            var numWindows = dataBatches.Min(x => x.Value.Count);
            var preliminaryFeatures = new List<double[]>();
            // Return empty list if there are less than 15 s of data
            if (numWindows + 1 < 15)
                return preliminaryFeatures;
            for (var windowIndex = 0; windowIndex < numWindows; windowIndex++)
            {
                // The order of the p++ writes fixes the column layout that _powerbandIndices and
                // TransformFeatures rely on.
                var p = 0;
                var preliminaryRow = new double[51];
                var spectrums = new Dictionary<string, double[]>();
                // Calculate powerbands
                foreach (var kvPair in _featureMap)
                {
                    // The spectrum cache lives for one window and is keyed by the resolved stream,
                    // so keys aliased to the same stream share one Welch estimate.
                    var trueKey = _aliases.ContainsKey(kvPair.Key) ? _aliases[kvPair.Key] : kvPair.Key;
                    if (!spectrums.ContainsKey(trueKey))
                        spectrums.Add(trueKey, GetSpectrum(dataBatches[trueKey][windowIndex], trueKey));
                    // Dividing by the factor matches the rate GetSpectrum used, so band limits
                    // land on the right bins.
                    var powerbands = CalculatePowerbands(spectrums[trueKey], _samplingRates[trueKey]/_downsamplingFactor);
                    foreach (var list in kvPair.Value)
                    {
                        var val = 0.0;
                        // A zero denominator leaves val at 0. Every zero val is stored as NaN
                        // instead of Math.Log's negative infinity, so TransformFeatures can
                        // mean-fill it; a negative val also logs to NaN.
                        if (list.Count == 2)
                        {
                            if (powerbands[list.Last()] != 0)
                                val = powerbands[list.First()] / powerbands[list.Last()];
                        }
                        else if (list.Count == 1)
                        {
                            val = powerbands[list.Single()];
                        }

                        preliminaryRow[p++] = val != 0 ? Math.Log(val) : double.NaN;
                    }
                }
                // Calculate variance for both chin channels
                var variance1 = Maths.Variance(dataBatches["LChin_M2"][windowIndex]);
                // Variance, correlation and skewness use the raw window, not the downsampled one.
                preliminaryRow[p++] = variance1 != 0 ? Math.Log(variance1) : double.NaN;
                var variance2 = Maths.Variance(dataBatches["RChin_M1"][windowIndex]);
                preliminaryRow[p++] = variance2 != 0 ? Math.Log(variance2) : double.NaN;
                // Calculate correlation coefficient
                preliminaryRow[p++] = CalculateCorrCoef(dataBatches["LChin_M2"][windowIndex], dataBatches["RChin_M1"][windowIndex]);
                // Calculate skewness for both chin channels
                preliminaryRow[p++] = CalculateSkewness(dataBatches["LChin_M2"][windowIndex]);
                preliminaryRow[p++] = CalculateSkewness(dataBatches["RChin_M1"][windowIndex]);
                // Calculate spectral edges
                var edge1 = CalculateSpectralEdge(spectrums[_aliases["E2_M1"]], _samplingRates[_aliases["E2_M1"]]/_downsamplingFactor, 0.9);
                preliminaryRow[p++] = edge1 != 0 ? Math.Log(edge1) : double.NaN;
                var edge2 = CalculateSpectralEdge(spectrums[_aliases["E1_M2"]], _samplingRates[_aliases["E1_M2"]]/_downsamplingFactor, 0.9);
                preliminaryRow[p++] = edge2 != 0 ? Math.Log(edge2) : double.NaN;
                // Calculate fraction of amplitudes below 30 uVolts in window
                preliminaryRow[p++] = (double)dataBatches[PSGStreams.Pg1][windowIndex].Where(x => Math.Abs(x) <= 30).Count() / dataBatches[PSGStreams.Pg1][windowIndex].Length;
                // Calculate RMS for ECG
                preliminaryRow[p++] = Maths.RMS(dataBatches["ECG"][windowIndex]);
                // Calculate fractal exponents
                preliminaryRow[p++] = CalculateFractalExponent((DoubleVector)spectrums["ECG"], _samplingRates["ECG"]/_downsamplingFactor);
                // p is 51 here, so the row is filled exactly.
                preliminaryFeatures.Add(preliminaryRow);
            }

            return preliminaryFeatures;
        }

        /// <summary>
        /// Splits the rows into a first half of Count/2 rows and a second half holding the rest; 29
        /// rows give 14 and 15. Per half, the 51 columns yield 43 plain means, 4 values for each of
        /// the 2 numerator columns and 2 for each of the other 6 special columns, which is 63
        /// values and 126 in all.
        /// </summary>
        public double[] TransformFeatures(List<double[]> preliminaryFeatures)
        {
            if (preliminaryFeatures.Any())
            {
                var halfIndex = preliminaryFeatures.Count / 2;
                var dataBatches = new List<List<double[]>>();
                dataBatches.Add(preliminaryFeatures.Take(halfIndex).ToList());
                dataBatches.Add(preliminaryFeatures.Skip(halfIndex).Take(preliminaryFeatures.Count - halfIndex).ToList());
                var finalFeatures = new List<double>();
                foreach (var dataBatch in dataBatches)
                    for (var j = 0; j < 51; j++)
                    {
                        var index = _powerbandIndices[j];
                        var sortedData = dataBatch.Select(x => x[index]).ToList();
                        var numNaNs = sortedData.Count(double.IsNaN);
                        // A partly-NaN column has its NaNs replaced by the mean of its finite
                        // values before sorting, so {1, NaN, 3} becomes {1, 2, 3}. An all-NaN
                        // column is sorted as it is, and its summaries come out NaN.
                        if (numNaNs > 0 && numNaNs < sortedData.Count)
                        {
                            var notNaNs = sortedData.Where(x => !double.IsNaN(x)).ToList();
                            sortedData = notNaNs.Concat(Enumerable.Repeat(notNaNs.Average(), numNaNs)).OrderBy(x => x).ToList();
                        }
                        else
                            sortedData = sortedData.OrderBy(x => x).ToList();
                        if (_logPowerbandIndices.Contains(index))
                        {
                            // Mean of the lower and upper halves of the sorted values. With 7
                            // rows, count is 3, giving the 3 smallest and the 4 largest. At least
                            // 14 windows reach this code, so each half has 7 or more rows and
                            // neither part is empty for Average.
                            var count = (int)Math.Floor(0.5 * sortedData.Count());
                            finalFeatures.Add(sortedData.Take(count).Average());
                            finalFeatures.Add(sortedData.Skip(count).Average());
                        }
                        else if (_logNumeratorIndices.Contains(index))
                        {
                            // With 7 rows, count is 5: this yields the mean of the 5 smallest, the
                            // mean of the 2 largest, the overall mean and the maximum.
                            var count = (int)Math.Floor(0.8 * sortedData.Count());
                            finalFeatures.Add(sortedData.Take(count).Average());
                            finalFeatures.Add(sortedData.Skip(count).Average());
                            finalFeatures.Add(sortedData.Average());
                            finalFeatures.Add(sortedData.Last());
                        }
                        else if (_skewedPowerbandIndices.Contains(index))
                        {
                            // Maximum, then the mean of everything except the maximum.
                            finalFeatures.Add(sortedData.Last());
                            finalFeatures.Add(sortedData.Take(sortedData.Count() - 1).Average());
                        }
                        else if (_unskewedPowerbandIndices.Contains(index))
                        {
                            var count = (int)Math.Floor(0.5 * sortedData.Count());
                            finalFeatures.Add(sortedData.Take(count).Average());
                            finalFeatures.Add(sortedData.Skip(count).Average());
                        }
                        else
                            finalFeatures.Add(sortedData.Average());
                    }

                return finalFeatures.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Z-scores each column across all tuples by subtracting the column mean and dividing by
        /// Maths.SD of that column, keeping each tuple's integer tag. The column count comes from
        /// the first tuple, so every array must be at least that long. Empty input returns an empty
        /// list.
        /// </summary>
        public List<Tuple<int, double[]>> NormalizeFeatures(List<Tuple<int, double[]>> features)
        {
            var normalizedFeatures = new List<Tuple<int, double[]>>();
            if (features.Any())
            {
                var outputFeatures = new Matrix(features.Count, features[0].Item2.Length);
                for (var column = 0; column < features[0].Item2.Length; column++)
                {
                    var inputData = features.Select(x => x.Item2[column]).ToArray();
                    var mean = inputData.Average();
                    var stdDev = Maths.SD(inputData, 0);
                    var columnData = features.Select(x => (x.Item2[column] - mean) / stdDev).ToList();
                    for (var row = 0; row < features.Count; row++)
                        outputFeatures[row, column] = columnData[row];
                }

                for (var i = 0; i < features.Count; i++)
                    normalizedFeatures.Add(new Tuple<int, double[]>(features[i].Item1, outputFeatures.GetRow(i)));
            }

            return normalizedFeatures;
        }

        /// <summary>
        /// A stream without a sampling rate returns one zero per band instead of a spectrum.
        /// Otherwise the window is downsampled by the factor and a cosine-window Welch estimate is
        /// taken at the reduced rate.
        /// </summary>
        public double[] GetSpectrum(double[] signalData, string signalName)
        {
            var spectrum = new DoubleVector(_powerbands.Count, 0);
            if (!_samplingRates.Keys.Contains(signalName))
                return (double[])spectrum;
            var fs = _samplingRates[signalName];
            var fsBy = fs / _downsamplingFactor;
            var cropIndex = 0;
            var downsampledSignalData = Sampling.DownSample(signalData, _downsamplingFactor, ref cropIndex);
            return Welch.Calculate(downsampledSignalData, fsBy, WindowType.Cosine);
        }

        /// <summary>
        /// Returns one power per band in _powerbands order, each from CalculatePowerband2 given the
        /// Nyquist frequency samplingRate/2; callers pass the downsampled rate.
        /// </summary>
        public double[] CalculatePowerbands(double[] spectrum, double samplingRate)
        {
            var powerbands = new DoubleVector(_powerbands.Count, 0);
            for (var i = 0; i < _powerbands.Count; i++)
                powerbands[i] += PowerbandInfo.CalculatePowerband2(spectrum, _powerbands[i], samplingRate/2, false);
            return (double[])powerbands;
        }

        /// <summary>
        /// Sums s²·ln(s² + float.Epsilon) over strictly positive samples, so zero and negative
        /// samples add nothing. For example, {2, -1} gives 4·ln 4 ≈ 5.545.
        /// </summary>
        public double CalculateShannonEntropy(double[] signalData)
        {
            double shannon = 0;
            foreach (var sample in signalData)
            {
                if (sample > 0)
                {
                    var logValue = Math.Pow(sample, 2);
                    shannon += logValue * Math.Log(logValue + float.Epsilon);
                }
            }

            return shannon;
        }

        /// <summary>
        /// Zeroes the first ceil(0.025·fs) bins of the caller's array in place; fs = 256 gives 7
        /// bins. It then finds the first bin where the running sum reaches centile of the total and
        /// converts it to Hz as index·(fs/2)/length. If the remaining spectrum sums to 0, bin 0
        /// already meets the threshold, the edge is 0 and the caller stores NaN.
        /// </summary>
        public double CalculateSpectralEdge(double[] spectrum, double samplingRate, double centile)
        {
            var removeIndex = (int)Math.Ceiling(0.025 * samplingRate);
            for (var i = 0; i < removeIndex; i++)
                spectrum[i] = 0;

            var sumSpectrum = Maths.Sum(spectrum);
            var threshold = centile * sumSpectrum;
            double sum = 0;
            var index = 0;
            foreach (var s in spectrum)
            {
                sum += s;
                if (sum >= threshold)
                    break;
                index++;
            }

            return 0.5f * samplingRate * index / spectrum.Length;
        }

        /// <summary>
        /// Fits a line to log power against log frequency between the bins for 10 Hz and 40 Hz and
        /// returns the slope. With fs = 256 and 128 bins, each bin is 1 Hz and the indices are 10
        /// and 40. An all-zero spectrum returns NaN before any log is taken.
        /// </summary>
        public double CalculateFractalExponent(DoubleVector spectrum, double samplingRate)
        {
            if (spectrum.All(x => x == 0))
                return double.NaN;

            var length = spectrum.Length;
            double freqStep = (samplingRate / 2) / length;
            var frequency = new DoubleVector(length);
            for (var i = 0; i < length; i++)
                frequency[i] = i * freqStep;
            var startIndex = (int)Math.Ceiling(10 * length / (samplingRate / 2));
            var stopIndex = (int)Math.Floor(40 * length / (samplingRate / 2));
            var freqBand = frequency.SubVector(startIndex, stopIndex);
            var powBand = spectrum.SubVector(startIndex, stopIndex);
            var logFreq = (double[])Maths.Log(freqBand);
            var logSpectrum = (double[])Maths.Log(powBand);
            var exponents = FitLine(logFreq, logSpectrum);
            return exponents[0];
        }

        /// <summary>
        /// Ordinary least squares: slope = (nΣxy − ΣxΣy)/(nΣx² − (Σx)²) and intercept = mean y −
        /// slope·mean x, returned as [slope, intercept]. For x {1,2,3} and y {2,4,6}, this gives
        /// (84−72)/(42−36) = 2 and 4 − 4 = 0. Unequal or empty inputs return two NaNs.
        /// </summary>
        public double[] FitLine(double[] x, double[] y)
        {
            var countX = x.Length;
            var countY = y.Length;
            if (countX != countY || countX == 0)
                return new[] { double.NaN, double.NaN };
            var n = countX;
            var sumX = Maths.Sum(x);
            var sumY = Maths.Sum(y);
            var Mx = new double[n];
            var My = new double[n];
            for (var i = 0; i < n; i++)
            {
                // Mx holds the products x·y and My holds the squares x·x.
                Mx[i] = x[i] * y[i];
                My[i] = x[i] * x[i];
            }

            var sumMx = Maths.Sum(Mx);
            var sumMy = Maths.Sum(My);
            var a = (n * sumMx - sumX * sumY) / (n * sumMy - sumX * sumX);
            var b = sumY / n - a * sumX / n;
            return new[] { a, b };
        }

        /// <summary>
        /// Pearson correlation: the mean product of deviations, divided by the length, over the
        /// product of the two SDs taken from Maths.Variance. Unequal lengths return NaN, and a flat
        /// channel divides by a zero SD.
        /// </summary>
        public double CalculateCorrCoef(double[] signalData1, double[] signalData2)
        {
            if (signalData1.Length != signalData2.Length)
                return double.NaN;

            var length = signalData1.Length;
            var sd1 = Math.Sqrt(Maths.Variance(signalData1));
            var sd2 = Math.Sqrt(Maths.Variance(signalData2));
            var avg1 = Maths.Mean(signalData1);
            var avg2 = Maths.Mean(signalData2);
            var corrSum = 0.0;
            for (var i = 0; i < length; i++)
                corrSum += (signalData1[i] - avg1) * (signalData2[i] - avg2);
            corrSum /= length;
            var correlation = corrSum / (sd1 * sd2);
            return correlation;
        }

        /// <summary>
        /// Third central moment over n, divided by (sum of squared deviations over n−1)^1.5. For
        /// {0,0,3}, that is 2/3^1.5 ≈ 0.385. A constant window gives 0/0 = NaN, and a single sample
        /// divides by zero in length − 1.
        /// </summary>
        public double CalculateSkewness(double[] signalData)
        {
            var length = signalData.Length;
            var mean = Maths.Mean(signalData);
            double divider1 = 0;
            double divider2 = 0;
            for (var i = 0; i < length; i++)
            {
                divider1 += Math.Pow(signalData[i] - mean, 3);
                divider2 += Math.Pow(signalData[i] - mean, 2);
            }

            divider1 /= length;
            divider2 /= (length - 1);
            divider2 = Math.Pow(divider2, 1.5);
            var skewness = divider1 / divider2;
            return skewness;
        }
    }
}
