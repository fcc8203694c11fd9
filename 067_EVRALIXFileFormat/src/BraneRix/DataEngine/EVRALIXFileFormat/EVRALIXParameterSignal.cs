/*
 * Collects float parameter values into sampled sessions of one signal, whose label, type and unit
 * come from a bin. A session is opened lazily on the first value after construction or after
 * NewSession, which CheckSampleGap calls when a time falls past the current session's sample gap.
 * The signal tracks the running minimum and maximum and reapplies its time zone offset to every
 * session it holds.
 */
using System;
using Lorvitor.ComponentModel;
using ITimeZoneDependancy = BraneRix.ComponentModel.ITimeZoneDependancy;
using BraneRix.DataEngine.EVRALIXFileFormat;

namespace BraneRix.DataEngine.EVRALIXFileFormat
{
	public class EVRALIXParameterSignal : Signal, ITimeZoneDependancy
	{
		private global::SampledSession session;
		
		private System.TimeSpan timeZoneOffset = System.TimeSpan.Zero;
		
		private float maximum;
		
		private float minimum;
		
		private System.TimeSpan sampleInterval;
		
		internal EVRALIXParameterSignal(EVRALIXBin bin) : base(new ChannelTemplate { Format = DataFormat.Float, Label = bin.DataType, Type = new SignalType(bin.DataType), Unit = bin.Units })
		{
			session = null;
			// Starting at the opposite extremes lets the first value set both; before any value
			// arrives, PhysicalMaximum reads float.MinValue and PhysicalMinimum reads
			// float.MaxValue.
			maximum = float.MinValue;
			minimum = float.MaxValue;
		}
		
		public void AddParameter(float param, System.DateTime time, System.DateTime nominalTime)
		{
			if (session == null)
			{
				session = new global::SampledSession(time, timeZoneOffset, sampleInterval);
				try
				{
					base.Sessions.Add(session);
				}
				catch
				{
				}
			}
			if (param > maximum)
			{
				maximum = param;
			}
			if (param < minimum)
			{
				minimum = param;
			}
			session.AddSample(param, time);
		}
		
		public void NewSession()
		{
			if (session != null)
			{
				// Keeps the closing session's interval so that the next session opened by
				// AddParameter starts with it.
				sampleInterval = session.GetSampleInterval();
			}
			session = null;
		}
		
		public string Name => global::StringDecoder.LookUpString(2056493156);
		
		public SourceType SourceType
		{
			get
			{
				return SourceType.Parameters;
			}
		}
		
		internal void CheckSampleGap(System.DateTime dateTime)
		{
			if (session != null && session.IsPastSampleGap(dateTime))
			{
				NewSession();
			}
		}
		
		public double PhysicalMaximum => maximum;
		
		public double PhysicalMinimum => minimum;
		
		public TimeSpan TimeZoneOffset
		{
			get
			{
				return timeZoneOffset;
			}
			set
			{
				if (value != timeZoneOffset)
				{
					timeZoneOffset = value;
					foreach (ISession item in base.Sessions.Items)
					{
						((global::SampledSession)item).SetStartOffset(timeZoneOffset);
					}
					base.Sessions.Update();
				}
			}
		}

		public bool TimeZoneDependant => true;

		public bool AdjustDaylightSavings => true;
	}
}
