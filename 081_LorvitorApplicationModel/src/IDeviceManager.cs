using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Holds the device, template, recording type and sensor models together.
	/// </summary>
	public interface IDeviceManager
	{
		/// <summary>
		/// The device component models
		/// </summary>
		IDevices Devices { get; }

		/// <summary>
		/// The template component model
		/// </summary>
		IRecordingTemplates Templates { get; }

		/// <summary>
		/// The recording type component model
		/// </summary>
		IRecordingTypes Types { get; }

		/// <summary>
		/// The sensor component model
		/// </summary>
		ISensors Sensors { get; }

		/// <summary>
		/// Saves the device information
		/// </summary>
		void Save();

		/// <summary>
		/// Loads the device information
		/// </summary>
		void Load();

		/// <summary>
		/// Clears the device information such that a call to Load will reload default values
		/// </summary>
		void Clear();
	}
}
