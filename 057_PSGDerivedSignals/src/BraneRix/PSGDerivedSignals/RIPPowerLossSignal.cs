/*
 * Derives a percentage signal from the thorax and abdomen belts. ProcessSession reads both in
 * five-minute chunks, differences and sums them, and passes the sum to a BreathLocator whose
 * events fill the breaths list. For each accepted breath, ComputePowerLoss compares the RMS of the
 * summed belts with the sum of their separate RMS values. The last three results are averaged, and
 * WriteConstant fills the span since the previous breath with that mean. The breaths list is
 * shared between the event handler and the loop, so it is read right after Process and cleared
 * before the next chunk.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

namespace BraneRix.PSGDerivedSignals
{
	public class RIPPowerLossSignal : CachedFileDerivedSignal, ISignalsProvider
	{
		private string label;

		private SignalType signalType;

		private ISignal thoraxSignal;

		private ISignal abdomenSignal;

		private LinearSignalReader thoraxReader;

		private LinearSignalReader abdomenReader;

		/// <summary>
		/// Filled by OnSamplesInRangeFound while breathLocator.Process runs, then drained and
		/// cleared by ProcessSession after each chunk.
		/// </summary>
		private List<SamplesInRange> breaths = new List<SamplesInRange>();

		public RIPPowerLossSignal()
		{
			signalType = SignalTypes.RIPPowerloss;
			label = StringResolver.ResolveString(-848571355);
		}

		public override string GetSignalID()
		{
			return StringResolver.ResolveString(-848571375);
		}

		protected override void PopulateProperties(PropertyBag properties)
		{
		}

		protected override void ApplyProperties(PropertyBag properties)
		{
		}

		public override SignalType Type
		{
			get
			{
				return signalType;
			}
			set
			{
				signalType = value;
			}
		}

		public override string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}

		public override string Units
		{
			get
			{
				return Strings.Unit_Percent;
			}
		}

		public override double PhysicalMaximum => 1000.0;

		public override double PhysicalMinimum => -1000.0;

		/// <summary>
		/// Returns true only when no signal of this type exists yet and both belts are found;
		/// AbdomenCal is preferred over AbdomenBeltAC. Both inputs are wrapped in
		/// SignalDisplayFilter with 0.1 and 2.0 before the readers are built, but only the thorax
		/// one is registered through Add.
		/// </summary>
		public bool SetSignals(ISignals signals)
		{
			if (signals != null)
			{
				if (HasExistingSignal(signals))
				{
					return false;
				}
				thoraxSignal = signals[SignalTypes.ThoraxBeltAC];
				ISignal abdomen = signals[SignalTypes.AbdomenCal];
				if (abdomen == null)
				{
					abdomen = signals[SignalTypes.AbdomenBeltAC];
				}
				abdomenSignal = abdomen;
				if (thoraxSignal != null)
				{
					if (abdomenSignal != null)
					{
						thoraxSignal = new SignalDisplayFilter(thoraxSignal, 0.1, 2.0, false, false, false, false);
						abdomenSignal = new SignalDisplayFilter(abdomenSignal, 0.1, 2.0, false, false, false, false);
						Add(thoraxSignal);
						abdomenReader = new LinearSignalReader(abdomenSignal);
						thoraxReader = new LinearSignalReader(thoraxSignal);
						return true;
					}
				}
				return false;
			}
			return false;
		}

		private bool HasExistingSignal(ISignals signals)
		{
			return signals[signalType] != null;
		}

		protected override bool OnInitialize()
		{
			SetSourceType(SourceType.Derived);
			return true;
		}

		protected override void ProcessSession(ISession session)
		{
			bool running = true;
			DateTime to = session.StartTime;
			TimeSpan duration = TimeSpan.FromMinutes(5.0);
			TimeSpan sampleInterval = TimeSpan.FromSeconds(1.0 / SamplingRate);
			BreathLocator breathLocator = new BreathLocator(BreathLocator.ValidationRule.Both, session.SamplingRate, 0.3, 6.0, 1.0);
			breathLocator.SamplesInRangeFound += OnSamplesInRangeFound;
			DateTime lastDischarge = DateTime.MinValue;
			double previousMean = double.NaN;
			DifferenceProcessor thoraxDifferences = new DifferenceProcessor();
			DifferenceProcessor abdomenDifferences = new DifferenceProcessor();
			CircularBuffer<double> recentPowerLosses = new CircularBuffer<double>(3);
			while (running)
			{
				if (base.Cancel)
				{
					break;
				}
				double[] thoraxData = thoraxReader.Read(to, duration);
				double[] abdomenData = abdomenReader.Read(to, duration);
				// Advances by the samples actually read, using this signal's rate: 3000 thorax
				// samples at 10 Hz move `to` on by 300 s, so a short read near the live end
				// resumes where data stopped.
				to += TimeSpan.FromSeconds(sampleInterval.TotalSeconds * thoraxData.Length);
				double[] thorax = thoraxDifferences.Process(thoraxData);
				double[] abdomen = abdomenDifferences.Process(abdomenData);
				double[] beltSum = new double[Math.Min(thoraxData.Length, abdomen.Length)];
				for (int index = 0; index < beltSum.Length; index++)
				{
					beltSum[index] = thorax[index] + abdomen[index];
				}
				if (beltSum.Length > 0)
				{
					if (base.Cancel)
					{
						break;
					}
					breathLocator.Process(beltSum);
					if (base.Cancel)
					{
						break;
					}
					foreach (SamplesInRange item in breaths)
					{
						if (item.Count <= 0)
						{
							continue;
						}
						DateTime date = session.IndexToDate(item.FirstIndex);
						DateTime lastDate = session.IndexToDate(item.LastIndex);
						recentPowerLosses.Add(ComputePowerLoss(item, date, lastDate));
						double meanPowerLoss = Maths.Mean(recentPowerLosses.ToBuffer());
						// On the first breath lastDischarge becomes that breath's own start, so
						// the count written below is zero and output begins with the second
						// breath.
						if (lastDischarge == DateTime.MinValue)
						{
							lastDischarge = date;
						}
						long dischargeSampleIndex = session.DateToIndex(lastDischarge);
						long date2Index = session.DateToIndex(date);
						// After a gap of more than 15 s, the previous mean is written for 3 s
						// worth of samples from lastDischarge before the new mean; previousMean is
						// NaN only before the first breath, where the gap is zero.
						if (lastDischarge != DateTime.MinValue && (date - lastDischarge).TotalSeconds > 15.0)
						{
							WriteConstant(previousMean, lastDischarge, (long)(3.0 * SamplingRate));
						}
						// Fills from the previous breath start up to this breath start, so the
						// segment ending at a breath carries the mean that includes it.
						WriteConstant(meanPowerLoss, lastDischarge, date2Index - dischargeSampleIndex);
						lastDischarge = date;
						previousMean = meanPowerLoss;
					}
					breaths.Clear();
				}
				else
				{
					if (base.Cancel)
					{
						break;
					}
					// With no new samples, a live session is polled again after 300 ms and an
					// offline one ends the loop.
					if (SessionOnline(session))
					{
						Thread.Sleep(300);
						if (base.Cancel)
						{
							break;
						}
					}
					else
					{
						running = false;
					}
				}
				if (to > session.StopTime)
				{
					running = false;
				}
			}
		}

		/// <summary>
		/// Trims both reads over [from, until) to their common length. Example: thorax RMS 3,
		/// abdomen RMS 1 and sum RMS 2 give 100 × (1 − 2/4) = 50, while in-phase belts give 0. An
		/// empty read or a zero sum RMS returns −1, which then enters the three-value mean like any
		/// other result.
		/// </summary>
		private double ComputePowerLoss(SamplesInRange range, DateTime from, DateTime until)
		{
			DoubleVector thoraxVector = new DoubleVector(thoraxReader.Read(from, until - from));
			DoubleVector abdomenVector = new DoubleVector(abdomenReader.Read(from, until - from));
			int length = Math.Min(thoraxVector.Length, abdomenVector.Length);
			if (length == 0)
			{
				return -1.0;
			}
			if (thoraxVector.Length > length)
			{
				thoraxVector = thoraxVector.SubVector(0, length);
			}
			if (abdomenVector.Length > length)
			{
				abdomenVector = abdomenVector.SubVector(0, length);
			}
			double sumRms = Maths.RMS(thoraxVector + abdomenVector);
			double thoraxRms = Maths.RMS(thoraxVector);
			double abdomenRms = Maths.RMS(abdomenVector);
			if (sumRms == 0.0)
			{
				return -1.0;
			}
			return 100.0 * (1.0 - sumRms / (abdomenRms + thoraxRms));
		}

		/// <summary>
		/// A count of zero writes an empty array.
		/// </summary>
		private void WriteConstant(double value, DateTime start, long count)
		{
			double[] samples = new double[count];
			for (int i = 0; i < samples.Length; i++)
			{
				samples[i] = value;
			}
			WriteSamples(start, samples);
		}

		/// <summary>
		/// Keeps only ranges whose highest value lies above both their first and last values; other
		/// ranges are dropped.
		/// </summary>
		private void OnSamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
		{
			if (e.Value.FirstValue < e.Value.HighestValue && e.Value.LastValue < e.Value.HighestValue)
			{
				breaths.Add(e.Value);
			}
		}
	}
}
