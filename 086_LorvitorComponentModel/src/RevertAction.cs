/*
 * Which operation a revert performs: remove or add.
 */
namespace Lorvitor.ComponentModel
{
	public enum RevertAction
	{
		Remove,
		Add
	}
}
