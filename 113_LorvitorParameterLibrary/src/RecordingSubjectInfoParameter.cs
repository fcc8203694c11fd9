/*
 * Wraps a delegate that derives a value from a recording plus its subject info, and renders it as
 * text. GetValueAsString calls GetValue and chooses the text form by the result's type.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
    public class RecordingSubjectInfoParameter : ParameterBase, IRecordingSubjectInfoParameter
    {
        /// <summary>
        /// Set only once, in the constructor, and used by every GetValue call.
        /// </summary>
        private readonly Func<IRecording, ISubjectInfo, object> _evaluator;

        public RecordingSubjectInfoParameter(Func<IRecording, ISubjectInfo, object> evaluator)
        {
            _evaluator = evaluator;
        }

        public object GetValue(IRecording recording, ISubjectInfo subjectInfo)
        {
            return _evaluator(recording, subjectInfo);
        }

        public string GetValueAsString(IRecording recording, ISubjectInfo subjectInfo)
        {
            var value = GetValue(recording, subjectInfo);
            // Null maps to Strings.NA, and a double is rounded to two decimals, e.g. 2.005 may
            // give "2.01" or "2.00" depending on binary rounding. Other types use ToString.
            return value == null ? Strings.NA :
                value is double ? string.Format("{0:0.00}", value) :
                value.ToString();

        }
    }
}
