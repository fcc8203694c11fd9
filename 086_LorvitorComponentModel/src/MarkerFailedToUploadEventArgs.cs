/*
 * Pairs each marker with the action that reverts it, and carries a set of such pairs as event data
 * for an upload failure.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
	public class RevertMarker
	{
		public Marker Marker { get; }
		public RevertAction Action { get; }
		
		public RevertMarker(Marker marker, RevertAction action)
		{
			Marker = marker;
			Action = action;
		}
	}

	public class MarkerFailedToUploadEventArgs : EventArgs
	{
		public IEnumerable<RevertMarker> MarkersToRevert { get; }

		public MarkerFailedToUploadEventArgs(IEnumerable<RevertMarker> markersToRevert)
		{
			MarkersToRevert = markersToRevert;
		}
	}
}
