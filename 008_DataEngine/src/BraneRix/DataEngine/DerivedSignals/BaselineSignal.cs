/*
 * Defines a derived signal that combines two or more source signals into a BaselineSession.
 * OnSetSignals accepts the sources, and CreateSession builds the averaging session over their
 * sessions. OnInitialize fills in the signal type and label from the sources when the constructor
 * did not supply them. The Filtered flag only travels through the property bag.
 */
using System;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.DerivedSignals
{
	/// <summary>
	/// Summary description for BaselineSignal.
	/// </summary>
	/// 
	public class BaselineSignal : MultipleInputSignal
	{
        SignalType _signalType;
		string _label;
		bool _filtered = false;

        #region Constructors

		/// <summary>
		/// The parameterless form leaves the type and label null, so OnInitialize derives both from
		/// the sources.
		/// </summary>
		public BaselineSignal()
			: base()
		{
			SetSourceType( SourceType.Derived );
		}

        public BaselineSignal(SignalType signalType, string label)
			: base()
        {
			SetSourceType( SourceType.Derived );
			_signalType = signalType;
			_label = label;
        }
		#endregion

		public override bool IsBiPolar
		{
			get { return false; }
		}
		
		#region PropertyBag

		protected override void PopulateProperties( PropertyBag properties )
		{
			properties["Filtered"] = _filtered;
		}

		protected override void ApplyProperties( PropertyBag properties )
		{
			if ( properties.ValueExists("Filtered") )
				_filtered = (bool)properties["Filtered"];
		}
		#endregion

		#region Properties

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

        public override string Name
        {
            get { return Strings.SignalBaseline; }
        }

        public override string GetSignalID()
        {
            return "BaselineSignal";
        }
		#endregion

		#region Signal Session

        protected override bool OnInitialize()
        {
            // The type must be computed first, because SetLabel only fills the label once a signal
            // type exists.
            CalculateSignalType();
            SetLabel();
            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            // With fewer than two sources the call is refused and no source is added.
            if (signals.Count < 2)
                return false;
            foreach (ISignal signal in signals)
                Add(signal);
            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // With one session or none, no session is built and null is returned.
            if (sessions.Length <= 1)
                return null;

            return new BaselineSession(sessions);
        }


        #endregion

        #region Private

        private void SetLabel()
        {
            if (_signalType != null && String.IsNullOrEmpty(_label))
                _label = SourceTypes();
        }


        private void CalculateSignalType()
        {
            if (_signalType == null)
            {
                string signalSubType = SourceTypes();
                // The main type comes from the first source only. The sub type is the joined sub
                // types of all sources.
                _signalType = SignalType.Parse(Sources[0].Type.MainType, signalSubType);
            }
        }

        /// <summary>
        /// Concatenates the sub type of every source with no separator. Sources with sub types "A"
        /// and "B" give "AB".
        /// </summary>
        private string SourceTypes()
        {
            string subType = string.Empty;
            foreach (ISignal signal in Sources)
                subType += signal.Type.SubType;
            return subType;
        }

        #endregion
	}
}
