
/*
 * Logical combinator for conditions: Or (0) or And (1), each with an NsrStrings description key.
 */
namespace Lorvitor.ComponentModel
{
	public enum OperatorType
	{
		[EnumDescription("COMPARISON_OPERATOR_TYPE_OR", typeof(NsrStrings))]
		Or,
		[EnumDescription("COMPARISON_OPERATOR_TYPE_AND", typeof(NsrStrings))]
		And
	}
}
