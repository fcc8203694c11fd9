/*
 * Change state of a tracked object: unchanged, new, changed or deleted. Unchanged is the default
 * (0).
 */
namespace Lorvitor.ComponentModel
{
	public enum ObjectChangeStatus
	{
		Unchanged,
		New,
		Changed,
		Deleted
	}
}
