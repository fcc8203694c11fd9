namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Separate from LicenceStatus, and its values do not map one to one onto it.
	/// </summary>
	public enum LicensingStatus
	{
		/// <summary>
		/// No licensing is required to use the device.
		/// </summary>
		NoneRequired,

		/// <summary>
		/// The device has a valid license.
		/// </summary>
		HasValidLicense,

		/// <summary>
		/// The device license is invalid.
		/// </summary>
		LicenseIsInvalid,

		/// <summary>
		/// The plugin's licensing was tampered with.
		/// </summary>
		Tamper,

		Disabled,
	}
}
