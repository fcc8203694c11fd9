/*
 * Callback that receives a single scoring Marker.
 */
namespace Lorvitor.ComponentModel
{
	public delegate void ScoringDelegate(Marker marker);
}
