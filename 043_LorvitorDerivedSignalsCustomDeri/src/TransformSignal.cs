using System;
using System.ComponentModel;
using System.Xml;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// A session that transforms the underlying samples using a specific function.
    /// </summary>
    public class TransformSession : CustomDerivedSession
    {
        /// <summary>
        /// The parser used to evaluate the function.
        /// </summary>
        private ValueFunctionParser.ValueFunctionEvaluator _functionEvaluator;

        /// <summary>
        /// Constructs a <see cref="TransformSession"/>.
        /// </summary>
        /// <param name="sourceSession">The session that provides the samples to be manipulated by the session.</param>
        /// <param name="functionEvaluator">The function parser created from the function description.</param>
        public TransformSession(Lorvitor.ComponentModel.ISession sourceSession, ValueFunctionParser.ValueFunctionEvaluator functionEvaluator) : base(sourceSession)
        {
            _functionEvaluator = functionEvaluator;
        }

        /// <summary>
        /// Evaluates the function and returns the results.
        /// </summary>
        /// <param name="index">The index of the first sample.</param>
        /// <param name="length">The number of samples.</param>
        /// <param name="options">The filter options.</param>
        /// <returns>The evaluated values.</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // The source array is transformed in place and returned, so no second buffer is
            // allocated.
            double[] samples = base.SourceSession.ReadSamples(index, length, options);
            for (int i = 0; i < samples.Length; i++)
            {
                // The expression is applied to each sample on its own, with no reference to its
                // neighbours.
                samples[i] = _functionEvaluator.Eval(samples[i]);
            }
            return samples;
        }
    }

    /// <summary>
    /// A signal that performs a transformation on the original (source) signal.
    /// </summary>
    public class TransformSignal : CustomDerivedSignal
    {
        private string _function;

        protected override void OnInitialize()
        {
            // Exactly one source is accepted; zero sources fail here too, despite the message
            // text.
            if (Sources.Length != 1)
            {
                throw new ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
            }

            SetSourceType(SourceType.AnySingleChannel);
            // The label shows the raw expression text, so it reflects whatever was last loaded or
            // set, including null.
            Info.Label = string.Format("{0} ({1}, '{2}')",
                Sources[0].Info.Label, Strings.TransformLabel, _function);
        }

        protected override ISession OnCreateSession(Lorvitor.ComponentModel.ISession session)
        {
            ValueFunctionParser functionParser = new ValueFunctionParser();
            // An expression that fails to parse yields a null session rather than an exception.
            if (!functionParser.Init(_function))
            {
                return null;
            }
            ValueFunctionParser.ValueFunctionEvaluator valueFunctionEvaluator = functionParser.FunctionEvaluator;
            return new TransformSession(session, valueFunctionEvaluator);
        }

        #region Serialization

        protected override void PopulateProperties(PropertyBag properties)
        {
            properties["Expression"] = _function;
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            // Any failure while reading the property is swallowed, leaving the previous expression
            // unchanged.
            try
            {
                if (properties.ValueExists("Expression", typeof(string)))
                {
                    _function = (string)properties["Expression"];
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// The algebraic expression defining the transform.
        /// </summary>
        [Browsable(true)]
        public string Expression
        {
            get { return _function; }
            set { _function = value; }
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);

            // A missing element keeps the current expression, so older saved files without it
            // still load.
            if (node["Expression"] != null)
            {
                _function = node["Expression"].InnerText;
            }
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);

            writer.WriteElementString("Expression", _function);
        }

        #endregion

        public override string GetSignalID()
        {
            return "BraneRix.TransformSignal";
        }
    }
}
