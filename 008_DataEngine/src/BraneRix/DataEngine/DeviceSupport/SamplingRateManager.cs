/*
 * Estimates a clock-drift correction for acquisition signals and applies it once per channel. The
 * manager keys SamplingRateChannel objects by channel number, and Update routes each incoming
 * timestamp to its channel. A channel measures how far each timestamp lies from its signal's
 * StopTime. It keeps at most one sample per interval of more than 10 seconds, grouped by session
 * count. Once a session holds more than MinCount samples, it fits a linear regression and scales
 * the sampling rate of Signal, or of every SyncSignals entry, by one minus the fitted value.
 * SaveAllChannels dumps each channel's samples to CSV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Interpolation;

namespace BraneRix.DataEngine.DeviceSupport
{
	public class SamplingRateManager
	{
		private Dictionary<Int32, SamplingRateChannel> m_Channels = new Dictionary<int, SamplingRateChannel>();

		public SamplingRateManager()
		{
		}

		public SamplingRateChannel AddChannel(Int32 channelNumber, ISignal signal, Int32 minCount)
		{
			SamplingRateChannel channel = new SamplingRateChannel() { 
				ChannelNumber = channelNumber, 
				Signal = signal, 
				MinCount = minCount 
			};

			// Dictionary.Add throws ArgumentException if channelNumber is already registered, so
			// each number can be added only once.
			m_Channels.Add(channelNumber, channel);

			return channel;
		}

		public void Update(Int32 channelNumber, DateTime timeStamp)
		{
			// Timestamps for channel numbers that were never added are dropped silently.
			if (m_Channels.ContainsKey(channelNumber)) {
				m_Channels[channelNumber].Update(timeStamp);
			}
		}

		public SamplingRateChannel GetChannel(Int32 channelNumber)
		{
			if (m_Channels.ContainsKey(channelNumber)) {
				return m_Channels[channelNumber];
			}

			return null;
		}

		internal void SaveAllChannels()
		{
			foreach (KeyValuePair<Int32, SamplingRateChannel> p in m_Channels) {
				// Every channel writes into the same folder taken from StringTable; the file names
				// differ only by channel number.
				p.Value.SaveSamples(StringTable.GetString(-1347864921));
			}
		}

		public class SamplingRateChannel
		{
			private Dictionary<Int32, Dictionary<DateTime, double>> m_Records;
			/// <summary>
			/// Indicates if we've adjusted sample rate before
			/// </summary>
			private Boolean m_Adjusted = false;
			private DateTime m_LastUpdate = DateTime.MinValue;
			private Int32 m_MinCount;
			private Int32 m_ChannelNumber;
			/// <summary>
			/// Starts at Double.MinValue, so on the first Update the difference is enormous and
			/// that call only primes this value without recording anything.
			/// </summary>
			private double m_LastTimeStampDelta = Double.MinValue;
			private ISignal m_Signal;
			private ISignal[] m_SyncSignals;

			public SamplingRateChannel()
			{
				m_Records = new Dictionary<int, Dictionary<DateTime, double>>();
				this.MinCount = 100;
			}

			public Int32 MinCount
			{
				get { return m_MinCount; }
				set { m_MinCount = value; }
			}

			public Int32 ChannelNumber
			{
				get { return m_ChannelNumber; }
				set { m_ChannelNumber = value; }
			}

			public ISignal Signal
			{
				get { return m_Signal; }
				set { m_Signal = value; }
			}

			public ISignal[] SyncSignals
			{
				get { return m_SyncSignals; }
				set { m_SyncSignals = value; }
			}

			public override string ToString()
			{
				return Signal == null ? base.ToString() :  Signal.ToString();
			}

			public int Count {
				get { return m_Records.Sum(m => m.Value.Count); }
			}

			public void Update(DateTime timeStamp)
			{
				// Once adjusted, or while the signal has no StopTime yet, notifications do
				// nothing, so the correction is applied at most once per channel.
				if (m_Adjusted || Signal.StopTime == DateTime.MinValue) {
					return;
				}

				// Samples are grouped by the current session count, so a new session starts a
				// fresh series.
				Int32 idx = this.Signal.Sessions.Count; // use index of the current session index
				double delta = (timeStamp - Signal.StopTime).TotalSeconds;
				double diff = Math.Abs(delta - m_LastTimeStampDelta);
				m_LastTimeStampDelta = delta;
				// If the time has drifted more than 1 second since the last notification
				// ignore this notification
				if (diff > 1) {
					// Ignore chanel time sync errors
					return;
				}

				if (!m_Records.ContainsKey(idx)) {
					m_Records.Add(idx, new Dictionary<DateTime, double>());
				}

				// only record the time every 10 seconds
				TimeSpan span = timeStamp - m_LastUpdate;
				// m_LastUpdate begins at DateTime.MinValue, so the first accepted notification is
				// always stored.
				if (span.TotalSeconds > 10) {
					m_Records[idx].Add(timeStamp, delta);
					m_LastUpdate = timeStamp;
				}

				if (AreAllCollected(MinCount)) {
					double r1, r2;
					 CalculateNewSamplingRateRatio(out r1, out r2);
					// Example: a fitted value of 0.001 gives a ratio of 0.999, which turns 256 Hz
					// into 255.744 Hz.
					double ratio = 1.0 - r1;

					// When SyncSignals is set, only those signals are rescaled; Signal itself
					// changes only if it is in that array.
					if (SyncSignals == null) {
						((IWritableSignal)Signal).UpdateSamplingRate(ratio * Signal.SamplingRate);
					} else {
						foreach (ISignal signal in SyncSignals) {
							((IWritableSignal)signal).UpdateSamplingRate(ratio * signal.SamplingRate);
						}
					}

					m_Adjusted = true;
				}
			}

			private bool AreAllCollected(int count)
			{
				int ma = 0;
				foreach (KeyValuePair<Int32, Dictionary<DateTime, double>> p in m_Records) {
					if (p.Value.Count > ma)
						ma = p.Value.Count;
				}
				// The comparison is strict: with MinCount 100, the largest session needs 101
				// samples, and at more than 10 s apart these span over 1000 s.
				return ma > count;
			}

			public void CalculateNewSamplingRateRatio(out double ratio, out double r2)
			{
				r2 = 1.0;
				ratio = 1.0;
				Int32 idx = -1;
				int collectedCount = 0;
				// Picks the session with the most samples, and on a tie the one enumerated first
				// wins. With no samples, both outputs stay 1.0.
				foreach (KeyValuePair<Int32, Dictionary<DateTime, double>> p in m_Records) {
					int count = p.Value.Count;
					if (count > collectedCount) {
						collectedCount = p.Value.Count;
						idx = p.Key;
					}
				}

				if (idx < 0)
					return;

				Dictionary<DateTime, double> dict = m_Records[idx];
				DateTime time0 = dict.First().Key;

				// x is the number of seconds since the first stored timestamp, and y is the
				// matching delta from StopTime.
				double[] xValues = dict.Keys.Select(m => (m - time0).TotalSeconds).ToArray();
				double[] yValues = dict.Values.ToArray();
				double b = 0;
				LinearRegression.Calculate(xValues, yValues, ref r2, ref b, ref ratio);
			}

			internal void SaveSamples(String fileNamePath)
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<Int32, Dictionary<DateTime, double>> p in m_Records) {
					KeyValuePair<Int32, Dictionary<DateTime, double>> f = m_Records.FirstOrDefault();
					if ((f.Value == null) || (f.Value.Count == 0)) {
						continue;
					}
					DateTime time0 = f.Value.First().Key;

					foreach (KeyValuePair<DateTime, double> k in p.Value) {
						// Each CSV row holds the seconds offset, the delta and the session index.
						sb.AppendLine(String.Format("{0}, {1}, {2}", (k.Key - time0).TotalSeconds, k.Value, p.Key));
					}
				}

				fileNamePath = System.IO.Path.Combine(fileNamePath, "Samples" + m_ChannelNumber + ".csv");
				System.IO.File.WriteAllText(fileNamePath, sb.ToString());
			}
		}
	}
}
