namespace Lorvitor.ComponentModel
{
	public enum LibrarySetFilterType
	{
		AnyField, // SQL-type wildcard filter (asterisk), case insensitive,
		AnySubjectField, // SQL-type wildcard filter (asterisk), case insensitive,
		/// <summary>
		/// Only the two AnyField kinds above are marked as wildcard filters.
		/// </summary>
		SubjectId,
		SubjectName,
	}
}
