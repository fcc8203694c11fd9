/*
 * Counts zero crossings of a single source per epoch. The session walks neighbouring samples in
 * each epoch and counts pairs of opposite sign, optionally dividing by the epoch length in
 * seconds. The signal sets type, label and unit from its PerSecond flag before base initialization
 * and passes that flag to each new session.
 */
using System.ComponentModel;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

using BraneRix.DataEngine.DerivedSignals;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
	internal class ZeroCrossingsSession : DerivedEpochSession
	{
		private bool _perSecond;
		public ZeroCrossingsSession(ISession session, System.TimeSpan epochSize, bool perSecond, bool hasInvalidValues)
			: base(session, epochSize, hasInvalidValues)
		{
			_perSecond = perSecond;
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			var samples = new System.Collections.Generic.List<double>();

			for(var i = index; i < index + length; ++i)
			{
				var singleEpochSamples = ReadEpochSamples(i, options, 0, 1);
				if(singleEpochSamples.Length == 0)
					continue;

				var crossings = 0.0;
				for(var j = 0; j < singleEpochSamples.Length - 1; j++)
				{
					var prevSample = singleEpochSamples[j];
					var nextSample = singleEpochSamples[j + 1];
					// A NaN in either sample makes the sum NaN, so that pair is skipped.
					if(double.IsNaN(prevSample + nextSample))
						continue;

					// Zero counts as positive: for [1, -2, 0, 3] the pairs (1,-2) and (-2,0) cross
					// and (0,3) does not, giving 2.
					var sign1 = prevSample >= 0 ? 1 : -1;
					var sign2 = nextSample >= 0 ? 1 : -1;
					if(System.Math.Abs(sign1 + sign2) == 0)
						++crossings;
				}
				// For example, 2 crossings in a 30 s epoch become about 0.067 per second.
				if(_perSecond)
					crossings /= _epochSize.TotalSeconds;

				samples.Add(crossings);
			}

			var dest = new double[samples.Count];
			samples.CopyTo(dest);
			return dest;
		}
	}

	/// <summary>
	/// The zerocrossings signal.
	/// </summary>
	public class ZeroCrossingsSignal : DerivedEpochSignal
	{
		private bool _perSecond;

		/// <summary>
		/// Will be called from the data engine.
		/// </summary>
		/// <returns>
		/// Returns true on success.
		/// </returns>
		public override bool Initialize()
		{
			ValidateInputSource();

			CreateSignalType("ZeroCrossings");
			CreateLabel(Strings.ZeroCrossingsLabel);
			Info.Name = "ZeroCrossings - Derived Signal";
			SetSourceType(SourceType.Derived);
			// The unit is fixed from the flag here, so PerSecond must be set before Initialize for
			// the unit to match.
			Info.Unit = _perSecond ? "#" + Strings.PerSecond : "#";
			return base.Initialize();
		}

		#region ISignal Members

		[Browsable(true)]
		public bool PerSecond
		{
			get { return _perSecond; }
			set { _perSecond = value; }
		}

		protected override ISession InitializeSession(ISession session)
		{
			return new ZeroCrossingsSession(session, EpochDuration, _perSecond, HasInvalidSamples);
		}

		public override string GetSignalID()
		{
			return "BraneRix.ZeroCrossingsSignal";
		}

		#endregion
	}
}
