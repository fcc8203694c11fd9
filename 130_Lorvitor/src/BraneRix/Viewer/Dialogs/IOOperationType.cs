/*
 * Tells reads from writes in IOEventArgs; Read is the default value.
 */
namespace BraneRix.Viewer.Dialogs
{
	public enum IOOperationType
	{
		Read,
		Write
	}
}
