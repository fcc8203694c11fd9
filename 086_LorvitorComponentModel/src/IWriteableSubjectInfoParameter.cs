/*
 * Writes a value into an ISubjectInfo. The value arrives untyped, as object.
 */
namespace Lorvitor.ComponentModel
{
	public interface IWriteableSubjectInfoParameter
	{
		void SetValue(ISubjectInfo info, object value);
	}
}
