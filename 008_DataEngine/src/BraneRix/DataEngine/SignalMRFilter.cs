/*
 * Wraps a source signal so it appears resampled to a chosen rate. Each source session is wrapped
 * in a SignalMRFilterSession built with the new frequency, and the wrapper's sample count, start
 * time and stop time come from those wrapped sessions. Descriptive properties such as label, type,
 * units and lock state are read from and written to the source signal itself. The wrapper
 * subscribes to the source's online and session events and re-raises them with itself as sender.
 * Dispose detaches those handlers and disposes the source.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
	/// <summary>
	/// Does multi-rate filtering of an entire signal (we need access to the entire signal)
	/// </summary>
	public class SignalMRFilter : ISignal, IDisposable
	{
		#region Variables

		/// <summary>
		/// Source signal: property setters write through to it, and Dispose disposes it, so the
		/// wrapper owns it.
		/// </summary>
		private ISignal m_originalSignal;
		private Sessions m_sessions;
		/// <summary>
		/// Target rate handed to every wrapped session and reported unchanged as SamplingRate.
		/// </summary>
		private double m_newFrequency = 1.0;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an instance of the <see cref="SignalMRFilter"/> class.
		/// </summary>
		public SignalMRFilter(ISignal source, double newFreq)
		{
			AddSignal(source, newFreq);
		}

		#endregion

		#region Private

		private void AddSignal(ISignal signal, double f)
		{
			m_originalSignal = signal;
			m_sessions = new Sessions();
			m_newFrequency = f;
			// Sessions already in the source are wrapped here, before the handlers are attached;
			// later ones arrive through SessionCreated.
			AddOldItems();

			m_originalSignal.OnlineStatusChanged += m_originalSignal_OnlineStatusChanged;
			m_originalSignal.SessionCreated += m_originalSignal_SessionCreated;
		}

		public override string ToString()
		{
			return Label;		// easier in view models
		}

		private void AddOldItems()
		{
			foreach (ISession session in m_originalSignal.Sessions.Items)
				AddSession(session);
		}

		private void AddSession(ISession session)
		{
			// A session whose filter construction throws is dropped silently, so Sessions can hold
			// fewer items than the source.
			try
			{
				m_sessions.Add(new SignalMRFilterSession(session, m_newFrequency));
			}
			catch { }
		}
		#endregion

		#region Public

		public event EventHandler SignalLockedChanged;
		
		#endregion

		#region ISignal Members

		public string Label
		{
			get {  return m_originalSignal.Label; }
			set { m_originalSignal.Label = value; }
		}

		public string Name
		{
			get { return m_originalSignal.Name; }
		}

		public long NumberOfSamples
		{
			// Summed over the wrapped sessions, so it counts samples at the new rate; dropped
			// sessions add nothing.
			get { return m_sessions.SumSampleCount(); }
		}

		public ISessions Sessions
		{
			get { return m_sessions; }
		}

		public SignalType Type
		{
			get { return m_originalSignal.Type; }
			set { m_originalSignal.Type = value; }
		}

		public DateTime StartTime
		{
			get { return m_sessions.StartTime; }
		}

		public DateTime StopTime
		{
			get { return m_sessions.StopTime; }
		}

		public TimeSpan TimeOffset
		{
			get { return m_originalSignal.TimeOffset; }
			set { m_originalSignal.TimeOffset = value; }
		}

		public string Units
		{
			get { return m_originalSignal.Units; }
		}

		public SourceType SourceType
		{
			get { return m_originalSignal.SourceType; }
		}

		public Alias Alias
		{
			get { return m_originalSignal.Alias; }
			set { m_originalSignal.Alias = value; }
		}

		public int ChannelNumber
		{
			get { return m_originalSignal.ChannelNumber; }
		}

		public bool Locked
		{
			get { return m_originalSignal.Locked; }
			// The source is updated first, then SignalLockedChanged fires with this wrapper as
			// sender.
			set { m_originalSignal.Locked = value;
				if (SignalLockedChanged != null)
					SignalLockedChanged(this, EventArgs.Empty);
			}
		}

		public bool HasInvalidSamples
		{
			get { return m_originalSignal.HasInvalidSamples; }
		}

		public double PhysicalMaximum
		{
			get { return m_originalSignal.PhysicalMaximum; }
		}

		public double PhysicalMinimum
		{
			get { return m_originalSignal.PhysicalMinimum;}
		}

		public string Source
		{
			get { return m_originalSignal.Source; }
		}

		public PropertyBag CustomProperties
		{
			get { return m_originalSignal.CustomProperties; }
		}

		public bool IsOnline
		{
			get { return m_originalSignal.IsOnline; }
			set { m_originalSignal.IsOnline = value;}
		}

		public event EventHandler OnlineStatusChanged;		// live

		public event EventHandler SessionCreated;			// live

		public event EventHandler TimeOffsetChanged;

		#endregion


		#region IDisposable Members

		public void Dispose()
		{
			m_originalSignal.OnlineStatusChanged -= m_originalSignal_OnlineStatusChanged;
			m_originalSignal.SessionCreated -= m_originalSignal_SessionCreated;

			// The source is disposed along with the wrapper, so it must not be used elsewhere
			// afterwards.
			if (m_originalSignal is IDisposable)
				(m_originalSignal as IDisposable).Dispose();
		}

		#endregion

		#region EventHandlers

		private void m_originalSignal_OnlineStatusChanged(object sender, EventArgs e)
		{
			if (OnlineStatusChanged != null)
				OnlineStatusChanged(this, e);
		}

		private void m_originalSignal_SessionCreated(object sender, EventArgs e)
		{
			// Only the newest source session is wrapped, and only when the counts differ;
			// SessionCreated is re-raised either way.
			if (this.Sessions.Count != m_originalSignal.Sessions.Count)
				AddSession(m_originalSignal.Sessions[m_originalSignal.Sessions.Count - 1]);
			if (SessionCreated != null)
				SessionCreated(this, e);
		}
		
		#endregion

		#region ISignal Members


		public double SamplingRate
		{
			// Returns the requested rate as given, while each wrapped session derives its own rate
			// from the filter's up and down factors.
			get { return m_newFrequency; }
		}

		public Version Version
		{
			get { return m_originalSignal.Version; }
		}

		public bool IsBiPolar
		{
			get { return m_originalSignal.IsBiPolar; }
		}

		public DataFormat Format
		{
			get { return m_originalSignal.Format; }
		}

		#endregion
	}
}
