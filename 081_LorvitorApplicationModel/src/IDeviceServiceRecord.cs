using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// History of the device for a single recording
	/// </summary>
	public interface IDeviceServiceRecord
	{
		/// <summary>
		/// Device Serial Number
		/// </summary>
		string Serial { get;  }

		/// <summary>
		/// Device Name (Lorvitor A1, Lorvitor T3, etc)
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Device Properties
		/// We store the properties here because a user might change the properties between recordings and
		/// we want information specific for this recording.
		/// </summary>
		PropertyBag Properties { get; } 

		/// <summary>
		/// Date and time the action was saved in the eeg file.  Note that we store this in local time (with offset
		/// </summary>
		DateTime Date { get;  }

		/// <summary>
		/// Action of Setting the value (Set Position =1)
		/// </summary>
		string Action { get;  }
	}
}
