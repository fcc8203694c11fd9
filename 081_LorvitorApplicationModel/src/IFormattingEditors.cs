/*
 * Registry of formatting editors, registered and looked up by name.
 */
namespace Lorvitor.ApplicationModel
{
	public interface IFormattingEditors
	{
		IFormattingEditor[] Editors { get; }
		void Register(IFormattingEditor editor);
		IFormattingEditor Find(string name);
	}
}
