/*
 * A derived "Position" signal that feeds three gravity axes into WatermarkGravityPositionSession.
 * OnSetSignals finds each axis among the recording's signals by trying three type names in turn.
 * It fails unless all three axes are found. The axes are added in x, y, z order, which is the
 * order CreateSession assumes for sessions[0..2]. The type defaults to PositionDiscrete, the units
 * are "p" and the ID is "BraneRix.WatermarkGravityPosition".
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

namespace BraneRix.Viewer.CommandLineHandlers.WmCommandLine
{
	class WatermarkGravityPositionSignal : MultipleInputSignal
	{
		private ISignal _xSignal;
		private ISignal _ySignal;
		private ISignal _zSignal;
		private SignalType _signalType;
		private string _label;

		public WatermarkGravityPositionSignal()
            : base()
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
			return "BraneRix.WatermarkGravityPosition";
		}

		protected override bool OnInitialize()
		{
			this.SetSourceType(SourceType.Derived); 
			return true;
		}

		protected override bool OnSetSignals(ISignals signals)
		{
			if (signals != null)
			{
                // Lookup order for each axis: the "Pos.Gravity" type with the axis name, then
                // "Gravity.<axis>" on "Thorax", then "Gravity <axis>". The first one found wins.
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

				// If any axis is missing, nothing is added as an input and the signal reports
				// failure.
				if (_xSignal == null || _ySignal == null || _zSignal == null)
				{
					return false;
				}

				// The x, y, z order here must match the argument order in CreateSession.
				this.Add(_xSignal);
				this.Add(_ySignal);
				this.Add(_zSignal);

				return true;
			}
			return false;
		}

		protected override ISession CreateSession(ISession[] sessions)
		{
			// Any session count other than three gives no session.
			if(sessions.Length != 3)
				return null;
			
			return new WatermarkGravityPositionSession(sessions[0], sessions[1], sessions[2]);
		}

		public override double PhysicalMaximum
		{
			// The declared physical range is -32768..32767, although the session only produces the
			// values 0 to 5.
			get { return 32767; }
		}

		public override double PhysicalMinimum
		{
			get { return -32768; }
		}
	}
}
