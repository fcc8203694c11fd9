/*
 * Event data holding the marker query in use before a change and the one in use after it.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public class MarkerQuerySourceChangeEventArgs:EventArgs
	{
		private IMarkerQuery _previous;
		private IMarkerQuery _current;

		public MarkerQuerySourceChangeEventArgs(IMarkerQuery previous, IMarkerQuery current)
		{
			_previous = previous;
			_current = current;
		}

		public IMarkerQuery Previous { get { return _previous; } }

		public IMarkerQuery Current { get { return _current; } }
	}
}
