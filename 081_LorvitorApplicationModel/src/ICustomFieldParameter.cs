/*
 * Parameter whose value is computed per workspace, either raw or as text.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public interface ICustomFieldParameter : IParameter
	{
		object GetValue(IWorkspace workspace);
		string GetValueAsString(IWorkspace workspace);
	}
}
