/*
 * Signature for turning an OperatorType into a string.
 */
namespace Lorvitor.ComponentModel
{
	public delegate string OperatorAsStringDelegate(OperatorType op);
}
