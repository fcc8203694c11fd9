/*
 * Writes an untyped value using both the subject info and the common app settings.
 */
namespace Lorvitor.ComponentModel
{
	public interface IWriteableSubjectInfoSettingsParameter
	{
		void SetValue(ISubjectInfo info, ICommonAppSettings settings, object value);
	}
}
