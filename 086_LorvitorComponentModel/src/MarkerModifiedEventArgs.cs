/*
 * Event data for a changed marker, carrying both its current state and its state before the
 * change.
 */
namespace Lorvitor.ComponentModel
{
	public class MarkerModifiedEventArgs : MarkerEventArgs
	{
		public MarkerModifiedEventArgs(Marker marker, Marker markerBeforeModification)
			: base(marker)
		{
			MarkerBeforeModification = markerBeforeModification;
		}

		public Marker MarkerBeforeModification { get; }
	}
}
