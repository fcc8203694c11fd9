/*
 * Input kinds for custom patient fields: text, number, paragraph, multiple choice or dropdown
 * choice.
 */
namespace Lorvitor.ComponentModel
{
	public enum PatientFieldType
	{
		Text,
		Number,
		Paragraph,
		MultipleChoice,
		DropdownChoice
	}
}
