/*
 * Lists the six column kinds, Signal through EpochNumber, that the spreadsheet distinguishes.
 */
namespace BraneRix.DataSpreadSheet
{
	public enum ColumnType
	{
		Signal,
		Marker,
		Formula,
		Scoring,
		Bout,
		EpochNumber
	}
}
