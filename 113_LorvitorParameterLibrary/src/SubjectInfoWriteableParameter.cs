using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary
{
	/// <summary>
	/// Generic class for applying a getter and setter to an anonymous class based property.
	/// e.g. Given a Subject with Subject->Info->Sex, this can dynamically tee up a getter (lambda expression) to return Subject->Info->Sex
	/// and another to Set it. This class is generic so no type checking is performed.
	/// </summary>
	public class SubjectInfoWriteableParameter : SubjectInfoParameter, IWriteableSubjectInfoParameter
	{
		/// <summary>
		/// The setter gets the raw object value, so it must handle conversion itself.
		/// </summary>
		private readonly Action<ISubjectInfo, object> _setter;

		public SubjectInfoWriteableParameter(Func<ISubjectInfo, object> evaluator, Action<ISubjectInfo, object> setter) : base(evaluator)
		{
			_setter = setter;
		}

		/// <summary>
		/// Sets a value.
		/// </summary>
		/// <param name="info">The subject information object.</param>   
		/// <param name="value">The value.</param>
		public void SetValue(ISubjectInfo info, object value)
		{
			// A null setter throws here, since the constructor accepts null without a check.
			_setter(info, value);
		}
	}
}
