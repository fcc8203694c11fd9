using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.ParameterLibrary
{
	/// <summary>
	/// Reads a value from subject information together with the application settings.
	/// </summary>
	public class SubjectInfoSettingsParameter: ParameterBase, ISubjectInfoSettingsParameter
	{
		private readonly Func<ISubjectInfo, ICommonAppSettings,  object> Evaluator;

		/// <summary>
		/// The constructor is protected, so instances come only from derived types such as the
		/// writeable variant.
		/// </summary>
		protected SubjectInfoSettingsParameter(Func<ISubjectInfo, ICommonAppSettings, object> evaluator)
		{
			Evaluator = evaluator;
		}

		/// <summary>
		/// Gets the value of the parameter.
		/// </summary>
		/// <param name="subjectInfo">The subject information object.</param>
		/// <param name="appSettings">The application settings.</param>
		/// <returns>
		/// An object containing the value.
		/// </returns>
		public object GetValue(ISubjectInfo subjectInfo, ICommonAppSettings appSettings)
		{
			// The evaluator is not null-checked; a null delegate throws here.
			return Evaluator.Invoke(subjectInfo, appSettings);
		}

		/// <summary>
		/// Gets the string representation of the result of the evaluation.
		/// </summary>
		/// <param name="subjectInfo">The subject information object.</param>
		/// <param name="appSettings">The application settings.</param>
		/// <returns>
		/// A string containing a express representation of the calculation result.
		/// </returns>
		public string GetValueAsString(ISubjectInfo subjectInfo,  ICommonAppSettings appSettings)
		{
			var val = GetValue(subjectInfo, appSettings);
			if (val == null)
				return Strings.NA;

			// Doubles show two decimals and at least two integer digits, e.g. 7.5 becomes "07.50";
			// null shows NA.
			if (val is double)
				return string.Format("{0:00.00}", val);
			return val.ToString();
		}
	}
}
