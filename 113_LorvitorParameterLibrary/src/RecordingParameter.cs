using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary
{
    /// <summary>
    ///     Parameter based on a <see cref="IRecording" /> filter.
    /// </summary>
    public class RecordingParameter : ParameterBase, IRecordingParameter
    {
        #region Instance variables, constructors, destructors

        /// <summary>
        ///     Initializes a new instance of the RecordingParameter class.
        /// </summary>
        public RecordingParameter(Func<IRecording, object> evaluator)
        {
            // The evaluator is not checked here, so a null one fails only when GetValue runs.
            _evaluator = evaluator;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        /// <param name="recording">The recording to get the parameter from.</param>
        public object GetValue(IRecording recording)
        {
            // The recording is passed on unchanged, and any exception from the evaluator reaches
            // the caller.
            return _evaluator(recording);
        }

        /// <summary>
        /// Gets the value of the parameter as a string.
        /// </summary>
        /// <param name="recording">The recording to get the parameter from.</param>
        public string GetValueAsString(IRecording recording)
        {
            var value = GetValue(recording);

            // A null result is shown as the shared NA text.
            if (value == null)
                return  Lorvitor.CommonStrings.Strings.NA;
            // Only a boxed double gets two decimals with group separators in the current culture,
            // e.g. 1234.5 becomes "1,234.50" under en-US. Float, decimal and int go to ToString.
            if (value is double)
                return String.Format("{0:n2}", value);

            return value.ToString();
        }

        #endregion

        #region Instance variables

        private readonly Func<IRecording, object> _evaluator;

        #endregion

        #region Related to IParameter

        /// <summary>
        /// These explicit members forward to the inherited properties, so the interface view and
        /// the class view read and write the same values.
        /// </summary>
        string IParameter.Definition
        {
            get { return Definition; }
            set { Definition = value; }
        }

        string IParameter.Description
        {
            get { return Description; }
            set { Description = value; }
        }

        bool IParameter.CanWrite
        {
            get { return CanWrite; }
            set { CanWrite = value; }
        }

        string IParameter.Unit
        {
            get { return Unit; }
            set { Unit = value; }
        }

        string IParameter.Label
        {
            get { return Label; }
            set { Label = value; }
        }

        string IParameter.Category
        {
            get { return Category; }
            set { Category = value; }
        }

        string IParameter.Alias
        {
            get { return Alias; }
            set { Alias = value; }
        }

        string IParameter.GetExportId()
        {
            return GetExportId();
        }

        string IParameter.GetExportLabel()
        {
            return GetExportLabel();
        }

        #endregion
    }
}
