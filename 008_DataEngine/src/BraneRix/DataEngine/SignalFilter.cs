/*
 * Builds a filtered view of a source ISignal using one filter kind chosen by FilterType, while
 * labels, scaling and timing are forwarded to the source. Initialize stores the cutoffs and tap
 * count and creates one session per existing source session. It then subscribes to the source, so
 * each later source session gets its own filter session. Powerline filters go into a
 * PowerlineFilterSession and every other kind into a SignalFilterSession. SignalFilterSession
 * reads ahead by the filter delay and reloads the filter's delay line whenever a read does not
 * continue where the last one ended. Dispose unsubscribes and also disposes the source.
 */
using System;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.SignalProcessing.Windowing;


namespace BraneRix.DataEngine
{
	/// <summary>
	/// Represents a signal which contains a low/high/band pass/stop FIR filter applied to
	/// a parent signal.
	/// </summary>
	public class SignalFilter : ISignal, IDisposable
	{
		#region Fields

		private ISignal m_SourceSignal;
		private Sessions m_Sessions;
		private FilterType m_FilterType;
		private double m_Cute_Frequency_1;
		private double m_Cute_Frequency_2;
		/// <summary>
		/// Tap count for the FIR designs; it stays 100 unless the five-argument constructor
		/// supplies another value.
		/// </summary>
		private int M_FILTER_SIZE = 100;

		#endregion

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the SignalFilter class.
		/// </summary>
		public SignalFilter(ISignal source, FilterType cutoffType, double freq)
			: this(source, cutoffType, freq, freq * 1.2)
		{
		}

		/// <summary>
		/// Uses the field's default of 100 taps. The single-frequency constructor lands here with
		/// high set to 1.2 × freq, so 10 Hz gives 12 Hz.
		/// </summary>
		public SignalFilter(ISignal source, FilterType cutoffType, double low, double high)
		{
			Initialize(source, cutoffType, low, high, M_FILTER_SIZE);
		}

		public SignalFilter(ISignal source, FilterType cutoffType, double low, double high, int size)
		{
			Initialize(source, cutoffType, low, high, size);
		}

		private void Initialize(ISignal source, FilterType type, double low, double high, int filterSize)
		{
			m_SourceSignal = source;
			m_Sessions = new Sessions();
			m_FilterType = type;
			m_Cute_Frequency_1 = low;
			m_Cute_Frequency_2 = high;
			M_FILTER_SIZE = filterSize;
			// Sessions for the source's existing sessions are built before the event handlers are
			// attached.
			Init(type, low, high);
			m_SourceSignal.OnlineStatusChanged += new EventHandler(OnOnlineStatusChanged);
			m_SourceSignal.SessionCreated += new EventHandler(OnSessionCreated);
		}

		#endregion

		public override string ToString()
		{
			return Label;
		}

		#region Private Methods

		/// <summary>
		/// Builds a filter session for each session the source already has, using the cutoffs
		/// stored in the fields.
		/// </summary>
		private void Init(FilterType type, double cute_1, double cute_2)
		{
			foreach (ISession session in m_SourceSignal.Sessions.Items) Init(session);
		}

		/// <summary>
		/// Each filter is designed at the session's own sampling rate. Any exception is swallowed,
		/// so that session simply gets no filtered counterpart and Sessions ends up shorter than
		/// the source's.
		/// </summary>
		private void Init(ISession ss)
		{
			try
			{
				IFilter filter = null;
				switch (m_FilterType)
				{
					// Low-pass and high-pass use only the first cutoff; band pass and band stop
					// use both.
					case FilterType.LowPass:
						filter = FIRWindowFilterDesigner.LowPass(ss.SamplingRate, m_Cute_Frequency_1, WindowType.Hamming, M_FILTER_SIZE);
						break;
					case FilterType.HighPass:
						filter = FIRWindowFilterDesigner.HighPass(ss.SamplingRate, m_Cute_Frequency_1, WindowType.Hamming, M_FILTER_SIZE);										   

						break;
					case FilterType.BandPass:
						filter = FIRWindowFilterDesigner.BandPass(ss.SamplingRate, m_Cute_Frequency_1, m_Cute_Frequency_2, WindowType.Hamming, M_FILTER_SIZE);
						break;
					case FilterType.BandStop:
						filter = FIRWindowFilterDesigner.BandStop(ss.SamplingRate, m_Cute_Frequency_1, m_Cute_Frequency_2, WindowType.Hamming, M_FILTER_SIZE);

						break;
					case FilterType.Powerline:
						// The second value becomes the notch's third design parameter only when it
						// differs from the first and is below 1; otherwise 0.96 is used. The
						// single-frequency constructor with 10 Hz (second value 12) therefore gets
						// 0.96, while low 10 with high 0.8 gets 0.8.
						if (m_Cute_Frequency_1 != m_Cute_Frequency_2 && m_Cute_Frequency_2 < 1)
						{
							filter = SignalProcessing.Filter.Designer.NotchFilterDesigner.CreateNotchFilter(ss.SamplingRate, m_Cute_Frequency_1, m_Cute_Frequency_2);
						}
						else
						{
							filter = SignalProcessing.Filter.Designer.NotchFilterDesigner.CreateNotchFilter(ss.SamplingRate, m_Cute_Frequency_1, 0.96);
						}
						break;
				}


				// The filter stays null only for a FilterType value that no case handles, and then
				// no session is added.
				if (filter != null)
				{
					if (m_FilterType == FilterType.Powerline)
					{
						m_Sessions.Add(new PowerlineFilterSession(ss, filter));
					}
					else
					{
						m_Sessions.Add(new SignalFilterSession(ss, filter));
					}
				}
			}
			catch
			{

			}

		}
		#endregion



		#region ISignal Members

		public event EventHandler SignalLockedChanged;

		public event EventHandler TimeOffsetChanged;

		public event EventHandler OnlineStatusChanged;

		public event EventHandler SessionCreated;

		#region Properties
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
				// Sums only the filtered sessions, so a source session whose filter could not be
				// built is not counted.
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
				// SignalLockedChanged is raised only here, after the source's Locked value has
				// been set.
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
		#endregion
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Removing with a new EventHandler works because delegates compare equal by target and
		/// method, matching the handlers added in Initialize. The source signal is disposed along
		/// with this object.
		/// </summary>
		public void Dispose()
		{
			m_SourceSignal.OnlineStatusChanged -= new EventHandler(OnOnlineStatusChanged);
			m_SourceSignal.SessionCreated -= new EventHandler(OnSessionCreated);

			//dispose to source signal
			if (m_SourceSignal is System.IDisposable) ((System.IDisposable)m_SourceSignal).Dispose();
			// do not dispose of m_Sessions-- 
			// addition sessions might be added to 
			// it when the source signal is being unloaded.
		}

		#endregion

		private void OnOnlineStatusChanged(object sender, EventArgs e)
		{
			if (OnlineStatusChanged != null) OnlineStatusChanged(this, e);
		}

		private void OnSessionCreated(object sender, EventArgs e)
		{
			// Only the newest source session is built, and only while the two session counts
			// differ.
			if (this.Sessions.Count != m_SourceSignal.Sessions.Count)
			{
				Init(m_SourceSignal.Sessions[m_SourceSignal.Sessions.Count - 1]);

			}

			// fire events.
			if (SessionCreated != null) SessionCreated(this, e);
		}

		#region Nested Definition

		/// <summary>
		/// Represents the filter types: low pass firlter, high pass filter,
		/// band pass filter, band stop filter, and powerline filter.
		/// </summary>
		public enum FilterType
		{
			/// <summary>
			/// These are the cases of the switch in Init; Powerline alone selects a
			/// PowerlineFilterSession.
			/// </summary>
			LowPass,
			HighPass,
			BandPass,
			BandStop,
			Powerline
		}
		#endregion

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
		#region IChannel Members


		public DataFormat Format
		{
			get { return this.m_SourceSignal.Format; }
		}

		#endregion
	}
}
