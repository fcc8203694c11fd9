
// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel.Extensions
{
    public static class SubjectInfoExtensions
    {
        /// <summary>
        /// Returns true for null, or when first name, last name and ID are all null or empty; any
        /// one filled field gives false.
        /// </summary>
        public static bool IsNullOrEmpty(this ISubjectInfo subjectInfo)
        {
            if (subjectInfo == null)
                return true;

            return
                string.IsNullOrEmpty(subjectInfo.FirstName) &&
                string.IsNullOrEmpty(subjectInfo.LastName) &&
                string.IsNullOrEmpty(subjectInfo.ID);
        }
    }
}
