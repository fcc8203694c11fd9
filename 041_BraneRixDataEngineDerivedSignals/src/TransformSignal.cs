/*
 * Applies a user expression in x to every sample of one input signal. TransformSignal holds the
 * expression, set through the Expression property, the property bag or saved XML. When a session
 * is created, it parses the expression with ValueFunctionParser and wraps the input in a
 * TransformSession. That session keeps the sample count and position of every value.
 */
using System;
using System.ComponentModel;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    public class TransformSession : DerivedSession
    {
        private ValueFunctionParser.ValueFunctionEvaluator _functionEvaluator;

        public TransformSession(ISession session, ValueFunctionParser.ValueFunctionEvaluator functionEvaluator)
            : base(session)
        {
            _functionEvaluator = functionEvaluator;
        }

        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // The array read from the inner session is overwritten in place. With an evaluator for
            // 2*x, reading [1, 3] returns [2, 6].
            double[] readBuffer = Session.ReadSamples(index, length, options);

            // transform
            for (int i = 0; i < readBuffer.Length; i++)
                readBuffer[i] = _functionEvaluator.Eval(readBuffer[i]);

            return readBuffer;
        }
    }

    public class TransformSignal : DerivedSignal
    {
        SignalType _signalType;
        string _function;

        protected override void OnInitialize()
        {
            // Exactly one source is accepted; zero sources throw just as two or more do.
            if(Sources.Length != 1)
                throw new ArgumentOutOfRangeException(resx.Exceptions.TooManyInputDataSources);

            // The output type is copied from the source, so the trace keeps its input's signal
            // type unless Type is assigned later.
            _signalType = Sources[0].Type;
            SetSourceType(SourceType.Sample);
        }

        protected override ISession OnCreateSession(ISession session)
        {
            var parser = new ValueFunctionParser();
            // If parser.Init reports failure, no session is built and null is returned.
            if (!parser.Init(_function))
                return null;

            ValueFunctionParser.ValueFunctionEvaluator functionEvaluator = parser.FunctionEvaluator;
            return new TransformSession(session, functionEvaluator);
        }

        protected override void PopulateProperties(PropertyBag properties)
		{
			properties["Expression"] = _function;
		}

		protected override void ApplyProperties(PropertyBag properties)
		{
			// Any exception while reading the property is discarded and the previous expression is
			// kept. A missing or non-string Expression entry also leaves it unchanged.
			try
            {
                if (properties.ValueExists("Expression", typeof(string)))
                    _function = (string)properties["Expression"];
            }
			catch {}
		}

        [Browsable(false)]
        public override SignalType Type
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        [Browsable(false)]
        public override string Label
        {
            get
            {
                // With a source labelled A and the expression x*2, this gives A (TransformLabel,
                // 'x*2').
                if (Sources.Length > 0)
                    return string.Format("{0} ({1}, '{2}')", Sources[0].Label, resx.Strings.TransformLabel, _function);
                else
                    // expression string so we have no null pointer exceptions in design mode
                    return string.Format("{0} ('{1}')", resx.Strings.TransformLabel, _function);
            }
            // The label is always computed from the source and the expression, so assigned values
            // are ignored.
            set { }
        }

        [Description("Expression used in the transform. All transforms are a function of x, an examples would be 'x+0.1*pow(x,2)'")]
        [Browsable(true)]
        [Category("Transform")]
        public string Expression
        {
            get { return _function; }
            set { _function = value; }
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            // An XML node without an Expression element keeps whatever expression was already set.
            if (node["Expression"] != null)
                _function = node["Expression"].InnerText;
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            writer.WriteElementString("Expression", _function);
        }

        public override string GetSignalID()
        {
            return "BraneRix.TransformSignal";
        }
    }
}
