/*
 * Start relation, Any or StartsAfter, each with an NsrStrings description key.
 */
using System.Resources;

namespace Lorvitor.ComponentModel
{
	public enum StartRelation
	{
		[EnumDescription("START_RELATION_ANY", typeof(NsrStrings))]
		Any,

		[EnumDescription("START_RELATION_STARTS_AFTER", typeof(NsrStrings))]
		StartsAfter
	}
}
