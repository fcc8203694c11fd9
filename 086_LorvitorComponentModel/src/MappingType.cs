/*
 * States whether a mapping applies to a signal or to a marker.
 */
namespace Lorvitor.ComponentModel
{
	public enum MappingType
	{
		Signal,
		Marker
	}
}
