/*
 * Parameter read from an ISubjectInfo, either as an object or as text.
 */
namespace Lorvitor.ComponentModel
{
	public interface ISubjectInfoParameter : IParameter
	{
		public object GetValue(ISubjectInfo subjectInfo);
		public string GetValueAsString(ISubjectInfo subjectInfo);
	}
}
