/*
 * Enumerates six sensor states: color levels, off, and connection conditions.
 */
namespace BraneRix.UI.Core
{
	public enum SensorState
	{
		Green,
		Yellow,
		Red,
		Off,
		Disconnected,
		PoorConnection
	}
}
