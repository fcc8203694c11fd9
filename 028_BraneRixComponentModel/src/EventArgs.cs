/*
 * Generic event data wrapping one read-only value of type T.
 */
using System;

namespace BraneRix.ComponentModel
{
	public class EventArgs<T> : EventArgs
	{
		private T _data;

		public EventArgs(T data)
		{
			_data = data;
		}

		public T Data
		{
			get { return _data; }
		}
	}
}
