/*
 * Computes a fixed-length vector of breathing features for one epoch of thorax, abdomen, airflow
 * and snore signals, given breaths already located in them. Calculate keeps the previous epoch's
 * samples, last breath segments and differentiated belt signals between calls, and puts them in
 * front of the current epoch. It shifts breath indices to match, cuts each breath into whole,
 * inhalation and exhalation segments, and runs the feature calculators in parallel. The public
 * static helpers each work on one signal or segment list and back those calculators.
 * NormalizeFeatures z-scores finished vectors, and Reset clears the carried state so the next call
 * behaves like the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Spectral;
using SignalProcessingIpp;
using FFT = BraneRix.SignalProcessing.Spectral.FFT;


namespace BraneRix.DetectorLibrary.Components
{
	using Convolution = SignalProcessingIpp.Convolution;
	using Statistics = SignalProcessingIpp.Statistics;

	/// <summary>
	/// An instance holds state that every Calculate call reads and rewrites, so one instance serves
	/// one stream of consecutive epochs.
	/// </summary>
	public class BodySleepFeatureCalculator : IBodySleepFeatureCalculator
	{
		private readonly ILog mLog = LogManager.GetLogger(typeof(BodySleepFeatureCalculator));
		/// <summary>
		/// A parameterless calculator returning one feature value; Calculate fills output slots in
		/// the order these are listed.
		/// </summary>
		public delegate double CalculateFeature();


		/// <summary>
		/// Keyed by channel name; Calculate looks up the thorax and abdomen rates, so both keys
		/// must be present.
		/// </summary>
		readonly Dictionary<string, double> samplingRates;

		/// <summary>
		/// The data dictionary from the last call that got past the no-breath check, kept as the
		/// same reference and null before the first call. Its airflow length is the breath index
		/// shift, and its channels are prepended to the current ones.
		/// </summary>
		Dictionary<string, double[]> dataOld;
		double[] lastBreathOld;
		double[] lastAbdomenBreathOld;
		/// <summary>
		/// Each differentiator carries its own history from one Process call to the next; Reset
		/// replaces both.
		/// </summary>
		Differentiator diffAbdomen;
		Differentiator diffThorax;
		/// <summary>
		/// Differentiated belt samples of the previous call only, placed in front of the current
		/// call's differentiated samples.
		/// </summary>
		double[] breathDataAbdomenCum;
		double[] breathDataThoraxCum;

		public BodySleepFeatureCalculator(Dictionary<string, double> samplingRates)
		{
			this.samplingRates = samplingRates;

			// Sharing Reset keeps a fresh instance and a reset one in the same starting state.
			Reset();
		}


		public double[] Calculate(Dictionary<string, double[]> data, List<BreathRipLocator.Breath> breaths)
		{
			// Breaths with a negative peak index are dropped; the rest are shifted onto the
			// previous-plus-current arrays built below.
			var validBreaths = FilterAndShiftBreathsByEpochLength(breaths).ToList();
			if (!validBreaths.Any())
			{
				// Returning here skips the finally block, so the stored previous epoch, last
				// breaths and differentiator histories stay as they were.
				return Enumerable.Repeat(double.NaN, 61).ToArray();
			}

			// Multiplying by the sampling rate turns the per-sample difference into a per-second
			// rate, for example a step of 0.02 at 100 Hz becomes 2.
			var breathDataAbdomen = Diffrentiate(diffAbdomen, data[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration], samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]);
			var breathDataThorax = Diffrentiate(diffThorax, data[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration], samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]);

			// Previous epoch then current epoch, so the shifted breath indices and the previous
			// call's last breath both fall inside these arrays.
			var abdomenAll = FormCumulativeArray(data, ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration);
			var abdomenAllDiff = breathDataAbdomenCum == null ? breathDataAbdomen : breathDataAbdomenCum.Concat(breathDataAbdomen).ToArray();
			var thoraxAll = FormCumulativeArray(data, ChannelInfo.THORAX_SIGNAL_A_MovementRespiration);
			var thoraxAllDiff = breathDataThoraxCum == null ? breathDataThorax : breathDataThoraxCum.Concat(breathDataThorax).ToArray();
			
			var airflow = FormCumulativeArray(data, ChannelInfo.NOSEORMOUTH_AIRFLOW);
			var snore = FormCumulativeArray(data, ChannelInfo.SNORE_MICROPHONE);

			//This breath samples group by epochs
			var abdomenEpochData = GetEpochBreathData(abdomenAll, validBreaths);
			// Cut from the differentiated arrays with the same indices; only its last segment is
			// used, as the extra leading breath in the cross-correlations.
			var abdomenLastEpochCurrentEpochData = GetEpochBreathData(abdomenAllDiff, validBreaths);
			var thoraxEpochData = GetEpochBreathData(thoraxAll, validBreaths);
			var thoraxLastEpochCurrentEpochData = GetEpochBreathData(thoraxAllDiff, validBreaths);

			var airflowEpochData = GetEpochBreathData(airflow, validBreaths);
			// Inhalation segments run from breath start to just before the peak, exhalation
			// segments from the peak to just before the end.
			var airflowInhalationEpochData = GetEpochInhalationData(airflow, validBreaths);
			var airflowExhalationEpochData = GetEpochExhalationData(airflow, validBreaths);
			var snoringEpochData = GetEpochBreathData(snore, validBreaths);
			var snoringInhalationEpochData = GetEpochInhalationData(snore, validBreaths);
			var snoringExhalationEpochData = GetEpochExhalationData(snore, validBreaths);

			// Each lambda only reads arrays built above, so the calculators can run in any order
			// and on any thread.
			var calculateFeatures = new List<CalculateFeature>
			{
				() => Median(thoraxAll),
				() => Median(Enumerable.Concat(lastBreathOld ?? new double[0], thoraxAll).ToArray()),
				() => Median(abdomenAll),
				() => Median(Enumerable.Concat(lastAbdomenBreathOld ?? new double[0], abdomenAll).ToArray()),
				() => DiffMeanRatio(thoraxAll),
				() => MedianForBreathData(abdomenEpochData),
				() => MedianForBreathData(thoraxEpochData),
				() => MedianForBreathData(airflowEpochData),
				() => MedianForBreathData(snoringEpochData),
				() => MeanInhalationTimeConstant(thoraxEpochData, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => MeanInhalationTimeConstant(abdomenEpochData, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]),
				() => MeanBreathDuration(thoraxEpochData, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => MeanBreathDuration(abdomenEpochData, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]),
				() => MeanInhalationDuration(thoraxEpochData, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => MeanInhalationDuration(abdomenEpochData, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]),
				() => MeanExhalationDuration(thoraxEpochData, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => MeanExhalationDuration(abdomenEpochData, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]),
				() => MeanFlowMaxMinRatio(airflowEpochData),
				() => MeanFlowMaxMinRatio(airflowInhalationEpochData),
				() => MeanFlowMaxMinRatio(airflowExhalationEpochData),
				() => MeanFlowMaxMinRatio(snoringEpochData),
				() => MeanFlowMaxMinRatio(snoringInhalationEpochData),
				() => MeanFlowMaxMinRatio(snoringExhalationEpochData),
				() => Median(ZeroFlowRatios(thoraxAll, abdomenAll, validBreaths)),
				() => MeanExhalationTimeConstant(thoraxEpochData, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => MeanExhalationTimeConstant(abdomenEpochData, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]),
				() => Rmssd(thoraxAll),
				() => Rmssd(abdomenAll),
				() => StdBreathDuration(validBreaths, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => StdInhalationDuration(validBreaths, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => StdExhalationDuration(validBreaths, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => MedianBreathAmplitude(validBreaths),
				() => FirstHarmonicToDcRatio(abdomenAll, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]),
				() => FirstHarmonicToDcRatio(thoraxAll, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),
				() => Median(BreathsCrossCorrelations(abdomenEpochData, abdomenLastEpochCurrentEpochData.LastOrDefault())),
				() => Median(BreathsCrossCorrelations(thoraxEpochData, thoraxLastEpochCurrentEpochData.LastOrDefault())),
				() => BreathSkewness(abdomenAll),
				() => BreathSkewness(thoraxAll),
				() => MeanInhalationTimeConstant(abdomenEpochData, samplingRates[ChannelInfo.ABDOMEN_SIGNAL_A_MovementRespiration]), // abdomenLastInhTi
				() => MeanInhalationTimeConstant(thoraxEpochData, samplingRates[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration]),// thoraxLastInhTi
			};

			// Each calculator writes only the slot matching its list position, so the parallel
			// writes never touch the same entry.
			var features = new double[61];
			try
			{
				// Parallel.For wraps any calculator failure in an AggregateException, which the
				// catch below takes.
				Parallel.For(0, calculateFeatures.Count, (i) => 
				{
					features[i] = calculateFeatures[i]() ;
				});
			}
			catch (Exception ex)
			{
				// One failing calculator discards every feature, for example an empty breath
				// segment makes IndexOfMax throw.
				mLog.Error($"An error occurred in calculating features", ex);
				// This array has 61 entries, the same length as an epoch with no usable breaths.
				return Enumerable.Repeat(double.NaN, 61).ToArray();
			}
			finally
			{
				//save states
				dataOld = data;
				// This stores the last thorax and abdomen breaths, which features 1 and 3 prepend
				// to thorax and abdomen samples. On the first call they are null, and those two
				// calculators then prepend nothing.
				lastBreathOld = thoraxEpochData.LastOrDefault();
				lastAbdomenBreathOld = abdomenEpochData.LastOrDefault();
				// Only this call's differentiated samples are kept, so the carried history never
				// grows beyond one epoch.
				breathDataAbdomenCum = breathDataAbdomen;
				breathDataThoraxCum = breathDataThorax;
			}

			return features;
		}


		public void Reset()
		{
			dataOld = null;
			lastBreathOld = null;
			lastAbdomenBreathOld = null;
			diffAbdomen = new Differentiator();
			diffThorax = new Differentiator();
			breathDataAbdomenCum = null;
			breathDataThoraxCum = null;
		}

		/// <summary>
		/// Searches the half-open range [start, stop) and keeps the first index on ties; stop of -1
		/// means the end of the list. If stop equals start the loop is skipped and start is
		/// returned.
		/// </summary>
		public static int IndexOfMin(IReadOnlyList<double> values, int start = 0, int stop = -1)
		{
			//these checks are required due to calculateBreathDuration and calculateExhalationDuration functions.
			if (!values.Any()) {
				throw new InvalidOperationException("IndexOfMax requires non-empty values");
			}
			if (stop == -1) {
				stop = values.Count;
			}

			// values[start] must exist, so a start past the end throws even when the range is
			// empty.
			var min = values[start];
			var minIndex = start;
			for (var i = start; i < stop; i++) {
				if (values[i] < min) {
					min = values[i];
					minIndex = i;
				}
			}
			return minIndex;
		}

		/// <summary>
		/// Scans the whole list and returns the first index of the largest value, for example 1 for
		/// [2, 7, 7].
		/// </summary>
		public static int IndexOfMax(IReadOnlyList<double> values)
		{
			if (!values.Any()) {
				throw new InvalidOperationException("IndexOfMax requires non-empty values");
			}

			var max = values[0];
			var maxIndex = 0;
			for (var i = 0; i < values.Count; i++) {
				if (values[i] > max) {
					max = values[i];
					maxIndex = i;
				}
			}
			return maxIndex;
		}

		private List<BreathRipLocator.Breath> FilterAndShiftBreathsByEpochLength(IEnumerable<BreathRipLocator.Breath> breaths)
		{
			// With no previous epoch the breath indices already match the current arrays and need
			// no shift.
			if (dataOld == null || !dataOld.ContainsKey(ChannelInfo.NOSEORMOUTH_AIRFLOW))
			{
				return breaths.Where(x => x.PeakIndex >= 0).ToList();
			}
			
			var result = new List<BreathRipLocator.Breath>();
			// The airflow length of the previous epoch is used as the shift for every channel, so
			// all channels must have had that length. For example, with 3000 previous samples a
			// breath starting at 10 becomes 3010 in the joined arrays.
			var epochLength = dataOld[ChannelInfo.NOSEORMOUTH_AIRFLOW].Length;
			foreach (var breath in breaths.Where(x => x.PeakIndex >= 0))
			{
				var shiftedBreath = new BreathRipLocator.Breath(
					breath.StartIndex + epochLength,
					breath.EndIndex + epochLength,
					breath.PeakIndex + epochLength,
					breath.Amplitude,
					breath.IsNormal);
				result.Add(shiftedBreath);
			}
			return result;
		}

		private double[] FormCumulativeArray(Dictionary<string, double[]> data, string channel)
		{
			if (dataOld == null)
			{
				// On the first call the caller's own array is returned, not a copy.
				return data[channel];
			}
			var a1 = dataOld[channel];
			var a2 = data[channel];
			var result = new double[a1.Length + a2.Length];
			a1.CopyTo(result, 0);
			a2.CopyTo(result, a1.Length);
			return result;
		}

		private static double[] Diffrentiate(Differentiator differentiator, double[] data, double samplingRate)
		{ 
			return differentiator.Process(data).Select(x => x * samplingRate).ToArray();
		}

		/// <summary>
		/// Each breath runs from StartIndex up to but not including EndIndex, with the peak sample
		/// subtracted so the peak reads 0.
		/// </summary>
		public static List<double[]> GetEpochBreathData(double[] data, IEnumerable<BreathRipLocator.Breath> breaths)
		{
			return breaths.Select(br => ExtractBreathData(data, br.StartIndex, br.EndIndex, data[br.PeakIndex])).ToList();
		}

		public static List<double[]> GetEpochInhalationData(double[] data, IEnumerable<BreathRipLocator.Breath> breaths)
		{
			// Offset by the start sample, so each inhalation segment begins at 0.
			return breaths.Select(br => ExtractBreathData(data, br.StartIndex, br.PeakIndex, data[br.StartIndex])).ToList();
		}

		public static List<double[]> GetEpochExhalationData(double[] data, IEnumerable<BreathRipLocator.Breath> breaths)
		{
			// Offset by the value at EndIndex, a sample that is itself excluded from the segment.
			return breaths.Select(br => ExtractBreathData(data, br.PeakIndex, br.EndIndex, data[br.EndIndex])).ToList();
		}

		/// <summary>
		/// Copies [startIndex, stopIndex) minus valueOffset. For example data [1, 3, 5, 2], start
		/// 0, stop 3, offset 5 gives [-4, -2, 0]. Equal indices give an empty array, and a stop
		/// below start fails when the array is created.
		/// </summary>
		public static double[] ExtractBreathData(double[] data, long startIndex, long stopIndex, double valueOffset)
		{
			var epoch = new double[stopIndex - startIndex];
			for (long i = 0; i <= stopIndex - startIndex - 1; i++)
			{
				epoch[i] = data[i + startIndex] - valueOffset;
			}
			return epoch;
		}

		/// <summary>
		/// An empty array gives 0 here rather than the exception Average would throw.
		/// </summary>
		private static double Mean(double[] data)
		{
			if (data.Length == 0)
			{
				return 0;
			}
			return data.Average();
		}

		/// <summary>
		/// Population standard deviation, dividing by N; for [1, 3] the mean is 2, the squared
		/// deviations sum to 2, and the result is 1.
		/// </summary>
		public static double Std(double[] data)
		{
			if (data.Length == 0)
			{
				return 0;
			}
			var mean = Mean(data);
			var sum = data.Sum(x => (x - mean) * (x - mean));
			return Math.Sqrt(sum / data.Length);
		}

		/// <summary>
		/// Sorts a clone so the caller's array keeps its order. For [3, 1, 2, 4] the sorted copy is
		/// [1, 2, 3, 4], index is 2, and the result is (3 + 2) / 2 = 2.5. An empty array fails on
		/// the index lookup.
		/// </summary>
		public static double Median(double[] data)
		{
			var index = data.Length / 2;
			var sortedData = (double[])data.Clone();
			Array.Sort(sortedData);
			if (data.Length % 2 == 0)
			{
				return (sortedData[index] + sortedData[index - 1]) / 2;
			}
			return sortedData[index];
		}

		private static double Difference(double[] data)
		{
			return data.Max() - data.Min();
		}

		/// <summary>
		/// Ratio of the mean of the given samples to the mean of the previous epoch's thorax
		/// channel, for example 2 / 0.5 = 4.
		/// </summary>
		public double DiffMeanRatio(double[] data)
		{
			if (dataOld == null)
			{
				return 0;
			}
			var mean1 = data.Mean();
			var mean2 = dataOld[ChannelInfo.THORAX_SIGNAL_A_MovementRespiration].Mean();
			// Any previous mean below 0.001, negative ones included, gives 0 instead of a ratio.
			if (mean2 < 0.001)
			{
				return 0;
			}
			return mean1 / mean2;
		}


		//http://emedicine.medscape.com/article/1894956-overview
		public static double Rmssd(double[] data)
		{
			// Root mean square of successive differences. For [1, 3, 2] the differences 2 and -1
			// square to 5, 5 / 2 = 2.5, and the root is about 1.58. A single sample gives 0 / 0
			// and so NaN.
			double rmssd = 0;
			for (long i = 1; i < data.Length; i++)
			{
				rmssd += Math.Pow(data[i] - data[i - 1], 2);
			}
			rmssd = Math.Sqrt(rmssd / (data.Length - 1));
			return rmssd;
		}

		/// <summary>
		/// Median of the Amplitude values the breath locator stored, not recomputed from any
		/// signal.
		/// </summary>
		public static double MedianBreathAmplitude(IEnumerable<BreathRipLocator.Breath> breaths)
		{
			return Median(breaths.Select(x => x.Amplitude).ToArray());
		}

		public static double MedianForBreathData(List<double[]> breathData)
		{
			// Joins all segments into one array so the median is taken over every sample, not over
			// per-breath medians.
			var bigArr = new double[breathData.Sum(x => x.Length)];
			var index = 0;
			foreach (var arr in breathData)
			{
				arr.CopyTo(bigArr, index);
				index += arr.Length;
			}
			return Median(bigArr);
		}

		/// <summary>
		/// Durations come from the breath locator's indices, and Calculate passes the thorax rate
		/// for all three of these.
		/// </summary>
		public static double StdBreathDuration(IEnumerable<BreathRipLocator.Breath> breaths, double samplingRate)
		{
			return Std(breaths.Select(x => BreathLength(x.StartIndex, x.EndIndex, samplingRate)).ToArray());
		}

		public static double StdInhalationDuration(IEnumerable<BreathRipLocator.Breath> breaths, double samplingRate)
		{
			return Std(breaths.Select(x => BreathLength(x.StartIndex, x.PeakIndex, samplingRate)).ToArray());
		}

		public static double StdExhalationDuration(IEnumerable<BreathRipLocator.Breath> breaths, double samplingRate)
		{
			return Std(breaths.Select(x => BreathLength(x.PeakIndex, x.EndIndex, samplingRate)).ToArray());
		}

		/// <summary>
		/// Sample count over rate, for example 250 samples at 100 Hz is 2.5 seconds.
		/// </summary>
		public static double BreathLength(long startIndex,long endIndex, double samplingRate)
		{
			return (endIndex - startIndex) / samplingRate;
		}

		public static double FirstHarmonicToDcRatio(double[] data, double samplingRate)
		{
			// Math.Min keeps negative samples and turns every positive sample into 0.
			var clippedData = new double[data.Count()];
			for (int i = 0; i < data.Count(); i++)
			{
				clippedData[i] = Math.Min(data[i], 0.0);
			}

			var fftOrder = FFT.OrderToLength(11);
			// fftOrder holds the transform length; data longer than that gives 0 instead of a
			// spectrum.
			if (fftOrder < clippedData.Length) // too many samples for current config
			{
				return 0.0;
			}

			var fft = new FFT(11);
			var magnitudes = fft.ForwardUsingSetFftOrder(clippedData).Magnitude;
			// The bin range scales with sampling rate and transform length. With length 2048 and
			// 100 Hz, rangeStart is Math.Round(2.5) = 2, since halves round to even, and rangeEnd
			// is Math.Round(12.5) = 12.
			var rangeStart = (int)Math.Round(250.0 / samplingRate * fftOrder / 2048);
			var rangeEnd = (int)Math.Round(1250.0 / samplingRate * fftOrder / 2048);

			var firstHarmonicValue = FindFirstPeakValue(magnitudes, rangeStart, rangeEnd, 0.0015, 30);
			if (double.IsNaN(firstHarmonicValue))
			{
				return 0.0;
			}

			// Bin 0 of the magnitude spectrum is the DC term that the peak is divided by.
			var dcValue = magnitudes[0];
			return firstHarmonicValue/dcValue;
		}

		public static double FindFirstPeakValue(double[] values, int rangeStart, int rangeEnd, double minimumPeakValue, int minimumSeparation)
		{
			// Clamping keeps i - 1 and i + 1 inside the array; only strict local maxima above
			// minimumPeakValue count.
			var maxIndex = Math.Min(rangeEnd, values.Count() - 1);
			var minIndex = Math.Max(rangeStart, 1);
			var peaks = new List<(int i, double v)>();
			for (var i = minIndex; i < maxIndex; i++)
			{
				if (values[i] > minimumPeakValue && values[i] > values[i - 1] && values[i] > values[i + 1])
				{
					peaks.Add((i, values[i]));
				}
			}

			if (peaks.Count == 0)
			{
				return double.NaN;
			}

			if (minimumSeparation <= 1)
			{
				return peaks.First().v;
			}

			// Keeps peaks greedily from largest to smallest, dropping any within minimumSeparation
			// bins of one already kept. For peaks 0.2 at 5, 0.5 at 20 and 0.1 at 60 with
			// separation 30, 0.5 is kept, 0.2 is dropped (15 bins away), 0.1 is kept, and the
			// lowest kept bin, 20, gives 0.5.
			var peaksSorted = peaks.OrderByDescending(x => x.v).ToArray();
			var filteredPeaks = new List<(int i, double v)>();
			filteredPeaks.Add(peaksSorted.First());
			for (var i = 1; i < peaksSorted.Length; i++)
			{
				var p = peaksSorted[i];
				var addPeak = true;
				foreach (var pk in filteredPeaks)
				{
					if (Math.Abs(p.i - pk.i) < minimumSeparation)
					{
						addPeak = false;
						break;
					}
				}

				if (addPeak)
				{
					filteredPeaks.Add(p);
				}
			}

			return filteredPeaks.OrderBy(x => x.i).First().v;
		}

		// [lastEpoch's last breath   +   currentEpoch's breath] x [lastBreath + currentEpoch's breath] correlation -> median
		// cross-corr c = x * y'
		public static double[] BreathsCrossCorrelations(List<double[]> currentEpochBreathData, double[] lastEpochLastBreathData)
		{
			// The optional extra segment goes first, and each adjacent pair is correlated, so n
			// segments give n - 1 values, or n without the extra one. For example [extra, b0, b1]
			// gives pairs (extra, b0) and (b0, b1).
			var breathData = new List<double[]>();
			if (lastEpochLastBreathData != null)
			{
				breathData.Add(lastEpochLastBreathData);
			}
			breathData.AddRange(currentEpochBreathData);

			var result = new double[breathData.Count - 1];
			for (var i = 0; i < result.Length; i++)
			{
				var cc = CrossCorrelation(breathData[i], breathData[i + 1]);
				// The largest normalized correlation over all lags is kept for each pair.
				result[i] = cc.Max();
			}
			return result;
		}

		//cross-correlation
		//same as matlab (xcorr() function)
		public static double[] CrossCorrelation(double[] data1, double[] data2)
		{
			// Convolving the reversed first array with the second gives the products at every lag,
			// which is cross-correlation.
			var x = Enumerable.Reverse(data1).ToArray();
			var c = Convolution.Convolute(x, data2);
			// Dividing by both Euclidean norms bounds each lag within [-1, 1] by the
			// Cauchy-Schwarz inequality.
			var normalization = 1.0 / VectorNorm(data1) / VectorNorm(data2);
			return c.Select(y => y*normalization).ToArray();
		}

		public static double VectorNorm(double[] data)
		{
			var span1 = new Span<double>(data);
			var span2 = new Span<double>(data);
			// Two spans over the same array make the dot product the sum of squares, for example
			// [3, 4] gives 25 and a norm of 5.
			return Math.Sqrt(Statistics.DotProduct(ref span1, ref span2));
		}



		//algorithm explained in: 
		//http://jappl.physiology.org/content/jap/92/4/1572.full.pdf
		public static double MeanInhalationTimeConstant(List<double[]> breathData, double samplingRate)
		{
			// Averages each breath's time constant; an empty list gives 0 through Mean.
			return Mean(breathData.Select(x => CalculateInhalationTimeConstant(x, samplingRate)).ToArray());
		}

		public static double CalculateInhalationTimeConstant(double[] values, double samplingRate)
		{
			// Seconds from the trough before the peak to the sample closest to the midpoint of the
			// rise.
			return FindCenterIndexOfSlope(FindInhalation(values)) / samplingRate;
		}

		public static double MeanExhalationTimeConstant(List<double[]> breathData, double samplingRate)
		{
			return Mean(breathData.Select(x => CalculateExhalationTimeConstant(x, samplingRate)).ToArray());
		}

		public static double CalculateExhalationTimeConstant(double[] values, double samplingRate)
		{
			return FindCenterIndexOfSlope(FindExhalation(values)) / samplingRate;
		}

		/// <summary>
		/// Returns the first index whose value is closest to the midpoint between min and max. For
		/// [0, 1, 2, 3, 4] the midpoint is 2 and the index is 2, which is 0.02 seconds at 100 Hz.
		/// </summary>
		public static int FindCenterIndexOfSlope(double[] values)
		{
			if (values.Length == 0)
			{
				throw new InvalidOperationException("IndexOfMax requires non-empty values");
			}
			var threshold = 0.5 * (values.Min() + values.Max()); // threshold
			return IndexOfMin(values.Select(x => (double)Math.Abs(x - threshold)).ToArray());
		}

		public static double MeanBreathDuration(List<double[]> breathData, double samplingRate)
		{
			return Mean(breathData.Select(x => CalculateBreathDuration(x, samplingRate)).ToArray());
		}

		public static double CalculateBreathDuration(double[] values, double samplingRate)
		{
			// Both parts include the peak sample but each subtracts one, so the sum counts the
			// intervals from trough to trough once.
			return CalculateInhalationDuration(values, samplingRate) + CalculateExhalationDuration(values, samplingRate);
		}

		public static double MeanInhalationDuration(List<double[]> breathData, double samplingRate)
		{
			return Mean(breathData.Select(x => CalculateInhalationDuration(x, samplingRate)).ToArray());
		}

		public static double CalculateInhalationDuration(double[] values, double samplingRate)
		{
			// Length minus one counts intervals, so a segment whose maximum is its first sample
			// gives 0.
			return (FindInhalation(values).Length - 1) / samplingRate;
		}

		/// <summary>
		/// Peak is the first maximum and start is the lowest point before it. For [2, 0, 5, 3, 1,
		/// 4] the peak is index 2, the start is index 1, and the result is [0, 5].
		/// </summary>
		public static double[] FindInhalation(double[] values)
		{
			var peakIndex = IndexOfMax(values);
			var startIndex = IndexOfMin(values, 0, peakIndex);
			return values.Skip(startIndex).Take(peakIndex-startIndex+1).ToArray();
		}

		public static double MeanExhalationDuration(List<double[]> breathData, double samplingRate)
		{
			return Mean(breathData.Select(x => CalculateExhalationDuration(x, samplingRate)).ToArray());
		}

		public static double CalculateExhalationDuration(double[] values, double samplingRate)
		{
			return (FindExhalation(values).Length - 1) / samplingRate;
		}

		public static double[] FindExhalation(double[] values)
		{
			var peakIndex = IndexOfMax(values);
			// The search includes the peak itself and runs to the end of the segment. For [2, 0,
			// 5, 3, 1, 4] the end is index 4, giving [5, 3, 1] and two intervals, so the whole
			// breath spans three.
			var endIndex = IndexOfMin(values, peakIndex);
			return values.Skip(peakIndex).Take(endIndex - peakIndex + 1).ToArray();
		}

		//https://www.aasmnet.org/resources/pracguidelines/flow2012.pdf
		public static double MeanFlowMaxMinRatio(List<double[]> breathData)
		{
			// One ratio per segment, averaged; an empty segment makes Average throw inside
			// CalculateFlowMaxMinRatio.
			return Mean(breathData.Select(x => CalculateFlowMaxMinRatio(x)).ToArray());
		}

		public static double CalculateFlowMaxMinRatio(double[] values)
		{
			//100% baseline: mean
			var mean = values.Average();
			// After removing the mean the minimum can only be 0 when every sample is equal, which
			// is the case caught below.
			var valuesNorm = values.Select(x => x - mean);
			var valuesNormPercent = valuesNorm as double[] ?? valuesNorm.ToArray();
			// division by zero
			if (Math.Abs(valuesNormPercent.Min()) < 1e-10)
			{
				return 0;
			}

			// Peak above the mean over depth below it, for example [1, 2, 6] has mean 3, gives
			// [-2, -1, 3] and a ratio of 1.5.
			return valuesNormPercent.Max() / Math.Abs(valuesNormPercent.Min());
		}

		//"zero-flow" ratio===exhalation to inhalation "pulse" ratio
		public static double[] ZeroFlowRatios(double[] abdomenEpochData, double[] thoraxEpochData, List<BreathRipLocator.Breath> epochBreaths)
		{
			//ensure both datasets are same length because inhalation can be different duration due to sampling at 100hz (10ms limit)
			if (Math.Abs(abdomenEpochData.Length - thoraxEpochData.Length) > 1) // 10 ms
			{
				throw new ArgumentException("Abdomen and Thorax epoch data were not the same length.");
			}

			// Breaths whose ratio is NaN are dropped, so the result can be empty, and Median then
			// fails in Calculate.
			return epochBreaths
				.Select(x => CalculateZeroFlowRatio(abdomenEpochData, thoraxEpochData, x.StartIndex, x.PeakIndex))
				.Where(x => !double.IsNaN(x))
				.ToArray();
		}

		public static double CalculateZeroFlowRatio(double[] abdomenEpochData, double[] thoraxEpochData, long startIndex, long peakIndex)
		{
			try
			{
				// Rise from breath start to peak in each signal; the first signal's rise is
				// divided by the second's.
				var abdomenVal = abdomenEpochData[peakIndex] - abdomenEpochData[startIndex];
				var thoraxVal = thoraxEpochData[peakIndex] - thoraxEpochData[startIndex];

				if (Math.Abs(thoraxVal) < 1e-15)
				{
					return double.NaN;
				}

				return abdomenVal / thoraxVal;
			}
			catch (IndexOutOfRangeException)
			{
				// A breath index outside either array gives NaN instead of throwing.
				return double.NaN;
			}
		}

		private double FeatureAverage(List<double[]> breathData)
		{
			return Mean(breathData.Select(Mean).ToArray());
		}

		private double FeatureStd(List<double[]> breathData)
		{
			return Std(breathData.Select(Mean).ToArray());
		}


		#region Skewness
		//https://www.mathworks.com/help/signal/ref/skewness.html
		//population-adjusted version from matlab

		public static double BreathSkewness(double[] rawData)
		{
			// Samples become integer weights from 0 to 100, treated as a distribution over
			// positions 1..N.
			var magValues = NormalizeData(rawData);
			var total = magValues.Sum();

			double mean = 0;
			for (long i = 0; i < magValues.Length; i++)
			{
				// Weighted mean position. For weights [0, 50, 100] this is (0 + 100 + 300) / 150,
				// about 2.67.
				mean = mean + ((i + 1) * magValues[i]);
			}
			mean = mean / total;

			double top = 0;
			double bottom = 0;
			for (long i = 0; i < magValues.Length; i++)
			{
				top = top + magValues[i] * Math.Pow(i + 1 - mean, 3);
				bottom = bottom + magValues[i] * Math.Pow(i + 1 - mean, 2);

			} 
			top = top / total;
			// Third central moment over the second raised to 1.5, both weighted by the sample
			// values.
			bottom = Math.Pow(bottom / total, 1.5);

			return top / bottom;
		}

		private static double[] NormalizeData(double[] data)
		{
			var min = data.Min();
			var diff = data.Max() - min;
			var result = new double[data.Length];
			for (long i = 0; i < data.Length; i++)
			{
				// Floor keeps whole percent steps, for example [2, 4, 6] gives [0, 50, 100]; a
				// constant signal divides by zero.
				result[i] = Math.Floor((data[i]- min) * 100 / diff);
			}
			return result;
		}
		#endregion

		#region NormalizeFeatures
		/// <summary>
		/// Z-scores each feature column across all vectors, keeping each vector's integer key and
		/// input order. Every vector must be as long as the first.
		/// </summary>
		public static List<(int, double[])> NormalizeFeatures(List<(int, double[])> unnormalizedFeatureInfo)
		{
			var normalizedFeatures = new List<(int, double[])>();

			if (unnormalizedFeatureInfo.Count == 0)
			{
				return normalizedFeatures;
			}

			if (unnormalizedFeatureInfo.Any())
			{
				var numberOfSamples = unnormalizedFeatureInfo.Count;
				var numberOfFeatures = unnormalizedFeatureInfo[0].Item2.Length;
				var values = new Matrix(numberOfSamples, numberOfFeatures);
				for (var k = 0; k < numberOfFeatures; k++)
				{
					// Mean and SD use only non-NaN values, while NaN entries stay NaN after
					// scaling; a column with no non-NaN values makes Average throw.
					var okVals = unnormalizedFeatureInfo.Select(x => x.Item2[k]).Where(x => !double.IsNaN(x)).ToArray();
					var mean = okVals.Average();
					var sd = BraneRix.SignalProcessing.Maths.SD(okVals, 0);
					// A zero SD becomes 1, so a constant column maps to all zeros.
					sd = sd == 0 ? 1 : sd; // divbyzero protect
					var data = unnormalizedFeatureInfo.Select(x => (x.Item2[k] - mean) / sd).ToList();
					for (var i = 0; i < numberOfSamples; i++)
					{
						values[i, k] =  data[i];
					}
				}
				for (var i = 0; i < numberOfSamples; i++)
				{
					// Rows of the matrix are the scaled vectors, paired with the key of the input
					// vector at the same position.
					normalizedFeatures.Add((unnormalizedFeatureInfo[i].Item1, values.GetRow(i)));
				}
			}

			return normalizedFeatures;
		}
		#endregion
	}
}
