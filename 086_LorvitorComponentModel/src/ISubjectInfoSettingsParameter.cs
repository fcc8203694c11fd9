/*
 * Parameter whose value depends on both the subject info and the common app settings. It is
 * returned as a nullable object or as text.
 */
namespace Lorvitor.ComponentModel
{
	public interface ISubjectInfoSettingsParameter : IParameter
	{
		public object? GetValue(ISubjectInfo subjectInfo, ICommonAppSettings appSettings);
		public string GetValueAsString(ISubjectInfo subjectInfo, ICommonAppSettings appSettings);
	}
}
