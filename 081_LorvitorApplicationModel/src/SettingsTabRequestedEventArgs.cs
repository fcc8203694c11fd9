/*
 * Event data carrying the identifier of the settings page to open.
 */
using System;

namespace Lorvitor.ApplicationModel
{
	public class SettingsTabRequestedEventArgs : EventArgs
	{
		public SettingsPageIdentifier NameOfSettingsPageToOpen
		{
			get; set;
		}
	}
}
