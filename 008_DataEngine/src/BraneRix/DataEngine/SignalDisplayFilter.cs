/*
 * Wraps a source ISignal so that reads pass through display filters, while labels, scaling and
 * timing come straight from the source. Initialize stores the settings and computes the Nyquist
 * limit as half the sampling rate. It then builds one SignalDisplayFilterSession per existing
 * source session, and only after that subscribes to the source's events. When the source raises
 * SessionCreated, a session is built for its newest session before the event is re-raised from
 * this wrapper. GetStandardLFF and GetStandardHFF list which preset cutoffs fall inside their
 * ratio bounds for a given sampling rate.
 */
using System;
using System.Collections.Generic;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine
{
	/// <summary>
	/// The SignalDisplayFilter class is a ISignal proxy class 
	/// and applies the LFF/HFF filter settings 
	/// </summary>
	public class SignalDisplayFilter: ISignal, IDisposable
	{
		#region Fields

		private ISignal m_SourceSignal;
		/// <summary>
		/// Holds the filtered sessions, one for each source session whose filter setup did not
		/// throw, so its count can fall behind the source's.
		/// </summary>
		private Sessions m_Sessions;
		private double m_Low;
		private double m_High;
		/// <summary>
		/// The Nyquist frequency; PreLoadChannel divides both cutoffs by it to get the ratios it
		/// checks.
		/// </summary>
		private double max_frequencies;
		private bool m_Invert;
		private bool m_Powerline;
		private bool _IsCache;
		/// <summary>
		/// Set from the isOnline argument; it chooses between a Butterworth high filter inside the
		/// session and a FIR low-pass wrapper around the source session.
		/// </summary>
		private bool _forecastOnly;
		#endregion

		/// <summary>
		/// SignalDisplayFilter
		/// </summary>
		/// <param name="source"></param>
		/// <param name="lff"></param>
		/// <param name="hff"></param>
		public SignalDisplayFilter(ISignal source, double lff, double hff, bool powerlineFilter, bool inverted, bool isOnline, bool enableCahce)
		{
			Initialize(source, lff, hff, powerlineFilter, inverted, isOnline, enableCahce);
		}

		private static double[] LFF_STANDARD_FREQUENCIES = new double[] { 0.01, 0.05, 0.1, 0.3, 0.5, 1, 3, 5, 10 };
		private static double[] HFF_STANDARD_FREQUENCIES = new double[] { 1, 2, 5, 10, 15, 35, 70 };




		private void Initialize(ISignal source, double lowFilterFrequency, double highFilterFrequency, bool isUsePowerline, bool isInverted, bool isOnline, bool enableCahce)
		{
			if (source == null) throw new ArgumentException("Parameter \"source\" cannot be null");

			_IsCache = enableCahce;
			m_SourceSignal = source;
			m_Sessions = new Sessions();
			m_Low = lowFilterFrequency;
			m_High = highFilterFrequency;
			m_Invert = isInverted;
			m_Powerline = isUsePowerline;
			max_frequencies = this.m_SourceSignal.SamplingRate / 2.0;
			_forecastOnly = isOnline;
			PreLoadChannel();
			m_SourceSignal.OnlineStatusChanged += source_OnlineStatusChanged;
			m_SourceSignal.SessionCreated += source_SessionCreated;
		}

		public override string ToString()
		{
			return Label;
		}

		private void PreLoadChannel()
		{
			foreach (ISession session in m_SourceSignal.Sessions.Items) PreLoadChannel(session);
		}

		private void PreLoadChannel(ISession source)
		{
			try
			{
				IFilter hfFilter = null;
				IFilter lfFilter = null;
				IFilter notchFilter = null;


				double threshold = 0.5;
				// Ratios are taken against Nyquist. At 256 Hz sampling (Nyquist 128), a 0.5 Hz low
				// cutoff gives 0.0039, which lies inside [0.0001, 0.9), so the filter is built. A
				// NaN cutoff skips the filter.
				double lf_ratio = m_Low / max_frequencies;
				double hf_ratio = m_High / max_frequencies;

				if (!(double.IsNaN(m_Low)) && (lf_ratio >= 0.0001) && lf_ratio < 0.9)
				{
					lfFilter = ButterworthFilterDesigner.CreateLFFilter(4, m_Low, this.SamplingRate, 40);
					// The threshold reaches the session as filterRatio and sets its warm-up
					// length, max(20 × rate, 6 × 2 / threshold). At 256 Hz with 0.0039, that is
					// max(5120, 3072) = 5120 samples.
					threshold = Math.Min(threshold, lf_ratio);
				}

				if (!(double.IsNaN(m_High)) && (hf_ratio >= 0.0025) && hf_ratio < 0.95)
				{
					if (_forecastOnly)
					{
						hfFilter = ButterworthFilterDesigner.CreateHFFilter(4, m_High, this.SamplingRate, 40);
						threshold = Math.Min(threshold, hf_ratio);
					}
					else
					{
						// The FIR low-pass uses the high cutoff with a tap count equal to the
						// sampling rate clamped to 10..100, so 256 Hz gives 100 taps and 5 Hz
						// gives 10. The threshold is left unchanged on this path.
						source = new FilteredSignal(source, FIRWindowFilterDesigner.LowPass(source.SamplingRate, m_High, WindowType.Hamming, Math.Min(100, Math.Max(10, (int)source.SamplingRate))));
					}
				}

				// The notch is built only when Nyquist exceeds 1.1 times the
				// Constants.Settings.PowerlineFilter frequency, that is, when that frequency lies
				// below about 91% of Nyquist.
				double max_power_line = max_frequencies / Constants.Settings.PowerlineFilter;
				if (m_Powerline && max_power_line > 1.1)
				{
					notchFilter = NotchFilterDesigner.CreateNotchFilter(source.SamplingRate, Constants.Settings.PowerlineFilter, 0.9);
				}

				ChannelTemplate source_template = new ChannelTemplate(this);
				source_template.Scale = 1;

				// Passed on as minimumValue: after filtering, the session sets to zero every
				// sample whose magnitude is below it, and flips the sign of the rest when
				// inverted.
				double min = PhysicalMaximum / (2.0 * source_template.PhysicalMaximum);

				// Any exception from filter design or session construction is swallowed, leaving
				// this source session without a filtered counterpart.
				m_Sessions.Add(new SignalDisplayFilterSession(
					source, hfFilter, lfFilter, notchFilter,
					m_Invert, threshold,
					_IsCache, min));

			}
			catch
			{
				// do nothing.
			}

		}

		#region ISignal Members

		public event EventHandler SignalLockedChanged;

		public string Label
		{
			get
			{
				return m_SourceSignal.Label;
			}
			set
			{
				m_SourceSignal.Label = value;
			}
		}

		public string Name
		{
			get
			{
				return m_SourceSignal.Name;
			}
		}

		public long NumberOfSamples
		{
			get
			{
				// Sums only the wrapper's own sessions, so a source session whose setup failed
				// adds nothing.
				return m_Sessions.SumSampleCount();
			}
		}

		public ISessions Sessions
		{
			get
			{
				return m_Sessions;
			}
		}

		public SignalType Type
		{
			get
			{
				return m_SourceSignal.Type;
			}
			set
			{
				m_SourceSignal.Type = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return m_Sessions.StartTime;
			}
		}

		public DateTime StopTime
		{
			get
			{
				return m_Sessions.StopTime;
			}
		}

		public TimeSpan TimeOffset
		{
			get
			{
				return m_SourceSignal.TimeOffset;
			}
			set
			{
				m_SourceSignal.TimeOffset = value;
			}
		}

		public string Units
		{
			get
			{
				return m_SourceSignal.Units;
			}
		}

		public SourceType SourceType
		{
			get
			{
				return m_SourceSignal.SourceType;
			}
		}

		public Alias Alias
		{
			get
			{
				return m_SourceSignal.Alias;
			}
			set
			{
				m_SourceSignal.Alias = value;
			}
		}

		public int ChannelNumber
		{
			get
			{
				return m_SourceSignal.ChannelNumber;
			}
		}

		public bool Locked
		{
			get
			{
				return m_SourceSignal.Locked;
			}
			set
			{
				m_SourceSignal.Locked = value;
				if (SignalLockedChanged != null) SignalLockedChanged(this, EventArgs.Empty);
			}
		}

		public bool HasInvalidSamples
		{
			get
			{
				return m_SourceSignal.HasInvalidSamples;
			}
		}

		public double PhysicalMaximum
		{
			get
			{
				return m_SourceSignal.PhysicalMaximum;
			}
		}

		public double PhysicalMinimum
		{
			get
			{
				return m_SourceSignal.PhysicalMinimum;
			}
		}

		public string Source
		{
			get
			{
				return m_SourceSignal.Source;
			}
		}

		public PropertyBag CustomProperties
		{
			get
			{
				return m_SourceSignal.CustomProperties;
			}
		}

		public bool IsOnline
		{
			get
			{
				return m_SourceSignal.IsOnline;
			}
			set
			{
				m_SourceSignal.IsOnline = value;
			}
		}

		public event EventHandler OnlineStatusChanged;

		public event EventHandler SessionCreated;

		public event EventHandler TimeOffsetChanged;
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Disposing the wrapper also disposes the source signal, so the source must not be used
		/// after this.
		/// </summary>
		public void Dispose()
		{
			// unsubscribe to events.
			m_SourceSignal.OnlineStatusChanged -= source_OnlineStatusChanged;
			m_SourceSignal.SessionCreated -= source_SessionCreated;

			//dispose to source signal
			if (m_SourceSignal is System.IDisposable) ((System.IDisposable)m_SourceSignal).Dispose();
			// do not dispose of m_Sessions-- 
			// addition sessions might be added to 
			// it when the source signal is being unloaded.
		}

		#endregion

		private void source_OnlineStatusChanged(object sender, EventArgs e)
		{
			if (OnlineStatusChanged != null) OnlineStatusChanged(this, e);
		}

		private void source_SessionCreated(object sender, EventArgs e)
		{
			// Only the newest source session is wrapped, and only while the two session counts
			// differ.
			if (this.Sessions.Count != m_SourceSignal.Sessions.Count)
			{
				PreLoadChannel(m_SourceSignal.Sessions[m_SourceSignal.Sessions.Count - 1]);
			}

			// fire events.
			if (SessionCreated != null) SessionCreated(this, e);
		}



		#region IChannel Members

		public double SamplingRate
		{
			get
			{
				return m_SourceSignal.SamplingRate;
			}
		}

		public Version Version
		{
			get
			{
				return m_SourceSignal.Version;
			}
		}

		#endregion

		public bool IsBiPolar
		{
			get { return m_SourceSignal.IsBiPolar; }
		}



		/// <summary>
		/// The ratio is half the distance to the nearer of 0 Hz and Nyquist, divided by the
		/// sampling rate. At 256 Hz, 0.01 Hz gives 0.0000195 and is dropped, while 0.05 Hz gives
		/// 0.0000977 and passes the 0.00009 floor.
		/// </summary>
		public static double[] GetStandardLFF(double samplingRate)
		{
			List<double> list = new List<double>();
			double hz_max = samplingRate / 2.0;
			foreach (double i in LFF_STANDARD_FREQUENCIES)
			{
				double hz = (double)i;
				double ratio = ((0.5 * Math.Min(hz, hz_max - hz)) / samplingRate);
				if (ratio > 0.00009 && ratio < 0.9)
				{
					list.Add(hz);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// The ratio is the distance to the nearer of 0 Hz and Nyquist, divided by Nyquist. At 100
		/// Hz sampling, 70 Hz gives min(70, -20)/50, which is negative and dropped, while 35 Hz
		/// gives 15/50 = 0.3 and is kept.
		/// </summary>
		public static double[] GetStandardHFF(double samplingRate)
		{
			List<double> list = new List<double>();
			double hz_max = samplingRate / 2.0;

			foreach (double i in HFF_STANDARD_FREQUENCIES)
			{
				double hz = (double)i;
				double ratio = (Math.Min(hz,hz_max - hz) / hz_max);
				if (ratio > 0.0025 && ratio < 0.95)
				{
					list.Add(hz);
				}
			}

			return list.ToArray();
		}



		public ISignal SourceSignal
		{
			get
			{
				return m_SourceSignal as ISignal;
			}
		}

		/// <summary>
		/// Unwraps a single level only: a SignalDisplayFilter around another SignalDisplayFilter
		/// returns the inner one, and any other signal is returned as is.
		/// </summary>
		public static ISignal GetRawSignal(ISignal signal)
		{

			if (signal == null) return null;

			if (signal is SignalDisplayFilter)
			{
				ISignal source = ((SignalDisplayFilter)signal).SourceSignal;
				return source;
			}

			return signal;

		}

		public DataFormat Format
		{
			get { return this.m_SourceSignal.Format; }
		}
	}
}
