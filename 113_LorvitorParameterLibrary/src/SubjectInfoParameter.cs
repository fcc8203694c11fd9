using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
	/// <summary>
	/// Wraps a delegate that reads one value from subject information.
	/// </summary>
	public class SubjectInfoParameter: ParameterBase, ISubjectInfoParameter
	{
		private readonly Func<ISubjectInfo, object> Evaluator;

		public SubjectInfoParameter(Func<ISubjectInfo, object> evaluator)
		{
			Evaluator = evaluator;
		}

		/// <summary>
		/// Gets the value of the parameter.
		/// </summary>
		/// <param name="subjectInfo">The subject information object.</param>
		/// <returns>
		/// An object containing the value.
		/// </returns>
		public object GetValue(ISubjectInfo subjectInfo)
		{
			// Unlike the statistics parameter, a null evaluator is not guarded, so calling this
			// throws NullReferenceException.
			return Evaluator.Invoke(subjectInfo);
		}

		/// <summary>
		/// Gets the string representation of the result of the evaluation.
		/// </summary>
		/// <param name="subjectInfo">The subject information object.</param>
		/// <returns>
		/// A string containing a represenation of the result of the calculation.
		/// </returns>
		public string GetValueAsString(ISubjectInfo subjectInfo)
		{
			var val = GetValue(subjectInfo);
			if (val == null)
				return Strings.NA;

			// Doubles use the same "00.00" pattern as the other parameters, e.g. 7.5 becomes
			// "07.50"; other types use ToString.
			if (val is double) 
				return string.Format("{0:00.00}", val);

			return val.ToString();
		}
	}
}
