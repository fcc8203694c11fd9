using System;

namespace Lorvitor.ComponentModel.Cloud
{
	/// <summary>
	/// Contains information used by the cloud software update UI, to inform the user whats going on.
	/// </summary>
	public interface ICloudInformationEventArgs
	{
		/// <summary>
		/// What type of information message do we have for the user
		/// </summary>
		public CloudInformationType Type { get; }

		/// <summary>
		/// The information message text
		/// </summary>
		public string Text { get; }
	}
}
