/*
 * Derives a discrete body-position code from three gravity components. The signal class finds X, Y
 * and Z gravity inputs in a signal collection and registers them, then builds a session from their
 * three sessions. The session aligns each input at its own start index, reads the same span from
 * all three, and maps each sample triple to a code from 0 to 5.
 */
namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
	using System;
	using System.Linq;
	using BraneRix.ComponentModel;
	using BraneRix.DataEngine.DerivedSignals;

	/// <summary>
	/// Reads the three input sessions in lockstep; the constructor takes them in X, Y, Z order.
	/// </summary>
	internal class LorvitorGravityPositionSession : MultipleInputSession
	{
		private readonly ISession _xSession;
		private readonly ISession _ySession;
		private readonly ISession _zSession;

		private readonly long _xStartIndex;
		private readonly long _yStartIndex;
		private readonly long _zStartIndex;

		public LorvitorGravityPositionSession(ISession xSession,
			ISession ySession,
			ISession zSession)
			: base(new[] { xSession, ySession, zSession })
		{
			_xSession = xSession;
			_ySession = ySession;
			_zSession = zSession;

			// The same time can sit at a different sample index in each input, so each input's
			// index for this session's StartTime is stored once. Index 0 here then means StartTime
			// in every input.
			_xStartIndex = _xSession.DateToIndex(this.StartTime);
			_yStartIndex = _ySession.DateToIndex(this.StartTime);
			_zStartIndex = _zSession.DateToIndex(this.StartTime);
		}

		public override double[] ReadSamples(long index, long length, ReadOptions options)
		{
			var xSamples = _xSession.ReadSamples(_xStartIndex + index, length, options);
			var ySamples = _ySession.ReadSamples(_yStartIndex + index, length, options);
			var zSamples = _zSession.ReadSamples(_zStartIndex + index, length, options);

			// The shortest read bounds the result, so if any input returns no samples, an empty
			// array is returned.
			var count = Math.Min(Math.Min(xSamples.Length, ySamples.Length), zSamples.Length);

			if (count > 0)
			{
				var result = new double[count];
				for (int i = 0; i < result.Length; i++)
				{
					var x = ySamples[i];
					var y = xSamples[i];
					var z = zSamples[i];

					// This is 1 minus the length of the XY vector, signed by z. With z = 0,
					// Math.Sign gives 0, so the value is 0 and the angle decides. Example: x = y =
					// 0 and z = -1 gives -1.
					var zAxisGravity = (Math.Sign(z) * (1.0 - Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2))));

					// The angle in degrees is shifted by 90 and folded into (-180, 180]. Example:
					// x = 0, y = 1 gives 90, code 2. x = 0, y = -1 gives 270, folded to -90, code
					// 3. x = -1, y = 0 gives 0, code 1.
					var xyAngle = Math.Atan2(x, y) * 180.0 / Math.PI + 90.0;
					if (xyAngle > 180.0)
					{
						xyAngle = xyAngle - 360.0;
					}

					var pos = 0.0;
					// Values of 0.7 or more leave the code at 0. Values below -0.9 give 5 whatever
					// the angle. Otherwise the angle picks 1 to 4, with exactly 180 falling into
					// 4.
					if (zAxisGravity < 0.7)
					{
						if (zAxisGravity < -0.9)
						{
							pos = 5.0;
						}
						else if (xyAngle <= 45.0 && xyAngle >= -45.0)
						{
							pos = 1.0;
						}
						else if (xyAngle > 45.0 && xyAngle < 135.0)
						{
							pos = 2.0;
						}
						else if (xyAngle < -45.0 && xyAngle > -135.0)
						{
							pos = 3.0;
						}
						else
						{
							pos = 4.0;
						}
					}

					result[i] = pos;
				}

				return result;
			}

			return new double[] { };
		}
	}

	internal class LorvitorGravityPositionSignal : MultipleInputSignal
	{
		private ISignal _xSignal;
		private ISignal _ySignal;
		private ISignal _zSignal;

		private SignalType _signalType;
		private string _label;

		public LorvitorGravityPositionSignal()
		{
			_signalType = SignalTypes.PositionDiscrete;
			_label = "Position";
		}

		public override SignalType Type
		{
			get { return _signalType; }
			set { _signalType = value; }
		}

		public override string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public override string Units
		{
			get { return "p"; }
		}

		public override string GetSignalID()
		{
			return "BraneRix.LorvitorGravityPosition";
		}

		protected override bool OnInitialize()
		{
			this.SetSourceType(SourceType.Computed);

			return true;
		}

		protected override bool OnSetSignals(ISignals signals)
		{
			if (signals != null)
			{
				// Each axis is looked up under three naming forms in turn, and the first non-null
				// match wins.
				_xSignal = signals[SignalType.Parse("Pos.Gravity", "X")];
				if (_xSignal == null)
				{
					_xSignal = signals[SignalType.Parse("Gravity.X", "Thorax")];
					if (_xSignal == null)
					{
						_xSignal = signals[SignalType.Parse("Gravity X")];
					}
				}

				_ySignal = signals[SignalType.Parse("Pos.Gravity", "Y")];
				if (_ySignal == null)
				{
					_ySignal = signals[SignalType.Parse("Gravity.Y", "Thorax")];
					if (_ySignal == null)
					{
						_ySignal = signals[SignalType.Parse("Gravity Y")];
					}
				}

				_zSignal = signals[SignalType.Parse("Pos.Gravity", "Z")];
				if (_zSignal == null)
				{
					_zSignal = signals[SignalType.Parse("Gravity.Z", "Thorax")];
					if (_zSignal == null)
					{
						_zSignal = signals[SignalType.Parse("Gravity Z")];
					}
				}

				// Inputs are added only when all three axes resolved, and in X, Y, Z order, which
				// CreateSession reads positionally. Otherwise the method returns false.
				if (_xSignal != null && _ySignal != null && _zSignal != null)
				{
					this.Add(_xSignal);
					this.Add(_ySignal);
					this.Add(_zSignal);
					return true;
				}
			}

			return false;
		}

		protected override ISession CreateSession(ISession[] sessions)
		{
			if (sessions.Length != 3)
			{
				return null;
			}

			return new LorvitorGravityPositionSession(sessions[0],
				sessions[1],
				sessions[2]);
		}

		public override double PhysicalMaximum
		{
			get
			{
				return Int16.MaxValue;
			}
		}

		public override double PhysicalMinimum
		{
			get
			{
				return Int16.MinValue;
			}
		}
	}
}
