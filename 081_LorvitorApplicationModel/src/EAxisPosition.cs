/*
 * Positions along an axis, plus four compass directions.
 */
namespace Lorvitor.ApplicationModel
{
	public enum EAxisPosition
	{
		LowValue,
		HighValue,
		CenterValue,
	    North, South, East, West
	}
}
