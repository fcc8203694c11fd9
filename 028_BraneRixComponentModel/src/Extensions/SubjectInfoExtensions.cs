/*
 * Treats a subject as empty when it is null or when its first name, last name and ID are all null
 * or empty.
 */
namespace BraneRix.ComponentModel.Extensions
{
	public static class SubjectInfoExtensions
	{
		public static bool IsNullOrEmpty(this ISubjectInfo subjectInfo)
		{
			if(subjectInfo == null)
				return true;
			return string.IsNullOrEmpty(subjectInfo.FirstName) && string.IsNullOrEmpty(subjectInfo.LastName) && string.IsNullOrEmpty(subjectInfo.ID);
		}
	}
}
