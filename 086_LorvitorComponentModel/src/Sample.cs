using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes a basic sample, used for querying channels. This includes
	/// the value, the time and the session.
	/// </summary>
	public class Sample
	{
		#region Public Constructors

		/// <summary>
		/// Creates a sample instance, which is the empty sample.
		/// </summary>
		public static Sample Empty { get { return new Sample(double.NaN, DateTime.MinValue, null); } }

		/// <summary>
		/// Constructs a sample using a value, index and session.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="index">The index.</param>
		/// <param name="session">The session.</param>
		public Sample(double value, long index, ISession session) : this(value, session.IndexToDate(index), session)
		{ }

		/// <summary>
		/// Constructs a sample using a value, absolute time and session.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="time">An absolute time.</param>
		/// <param name="session">The session.</param>
		public Sample(double value, DateTime time, ISession session)
		{
			Value = value;
			Time = time;
			Session = session;
		}

		#endregion

		#region Public Properties
        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty { get { return double.IsNaN(Value) && Time == DateTime.MinValue && Session == null; } }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value { get; private set; }

		/// <summary>
		/// Gets the absolute time of the sample.
		/// </summary>
		/// <value>The time.</value>
		public DateTime Time { get; private set; }

		/// <summary>
		/// Gets the session part of the time.
		/// </summary>
		/// <value>The session.</value>
		public ISession Session { get; private set; }

		/// <summary>
		/// Gets the duration of this time, i.e. the time to the next sample.
		/// </summary>
		/// <value>The length.</value>
		public TimeSpan Duration
		{
			// The time between samples; for example, 256 Hz gives about 3.9 ms. Throws on the
			// empty sample because Session is null.
			get { return TimeSpan.FromSeconds(1.0 / Session.SamplingRate); }
		}
		#endregion
	}
}
