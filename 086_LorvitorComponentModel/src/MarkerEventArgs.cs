/*
 * Event data carrying the marker that an event concerns.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public class MarkerEventArgs:EventArgs
	{
		public MarkerEventArgs(Marker marker)
		{
			Marker = marker;
		}

		public Marker Marker { get; }
	}
}
