/*
 * Event data that carries only the name of a download that has started.
 */
using System;

namespace Lorvitor.CloudConnector.Drarovel.Model
{
	public class DownloadStartedEventArgs : EventArgs
	{
		public DownloadStartedEventArgs(string name)
		{
			DownloadName = name;
		}

		public string DownloadName { get; private set; }
	}
}
