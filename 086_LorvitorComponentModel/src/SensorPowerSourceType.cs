/*
 * Sensor power source: none, AC or DC.
 */
namespace Lorvitor.ComponentModel
{
	public enum SensorPowerSourceType
	{
		None, 
		AC, 
		DC, 
	}
}
