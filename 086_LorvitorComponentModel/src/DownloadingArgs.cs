/*
 * Event data for a downloading event. It carries no values beyond those of EventArgs.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public class DownloadingArgs : EventArgs
	{

		public DownloadingArgs()
		{

		} 
	}
}
