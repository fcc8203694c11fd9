using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary
{
	/// <summary>
	/// Generic class for applying a getter and setter to an anonymous class based property.
	/// e.g. Given a Subject with Subject->Info->Sex, this can dynamically tee up a getter (lambda expression) 
	///  to return Subject->Info->Sex and another to Set it.
	/// This class is generic so no type checking is performed.
	/// </summary>
	public class SubjectInfoSettingsWriteableParameter : SubjectInfoSettingsParameter, IWriteableSubjectInfoSettingsParameter
	{
		/// <summary>
		/// The setter receives the value uncast; any conversion or type check is left to the
		/// delegate.
		/// </summary>
		private readonly Action<ISubjectInfo, ICommonAppSettings, object> _setter;

		/// <summary>
		/// The getter goes to the base class, which supplies the read and string paths; this class
		/// only adds writing.
		/// </summary>
		public SubjectInfoSettingsWriteableParameter(Func<ISubjectInfo, ICommonAppSettings, object> evaluator, Action<ISubjectInfo, ICommonAppSettings, object> setter) : base(evaluator)
		{
			_setter = setter;
		}

		/// <summary>
		/// Sets a value.
		/// </summary>
		/// <param name="info">The subject information object.</param>
		/// <param name="settings">The commpn application settings.</param>
		/// <param name="value">The value.</param>
		public void SetValue(ISubjectInfo info, ICommonAppSettings settings, object value)
		{
			// A null setter passed to the constructor makes this throw; nothing checks it
			// beforehand.
			_setter(info, settings, value);
		}
	}
}
