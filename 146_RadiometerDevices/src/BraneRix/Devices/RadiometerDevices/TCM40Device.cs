/*
 * Models a radiometer device whose timestamped serial packages are passed to a decoder that writes
 * to a recording writer. SetWriter must run before Parse, since it creates the decoder that Parse
 * uses. CreateSerialDecoder builds a new decoder on each call and does not replace the one Parse
 * uses. Both decoders take Serial when they are built, so LoadProperties should run first.
 * StatusChanged reports status messages.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.RadiometerDevices {
	public class TCM40Device : DeviceBase, IOnlineDevice, ISerialDecodingDevice {
		private string m_Serial;
		private TCMSerialDecoder m_decoder;
		private OnlineStatus m_status;
		private string m_message;

		public TCM40Device() {
		}

		public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged;

		public override string Name => Strings.RadiometerTCM40Name;

		public override string TypeID => "RADT-TCM40";

		public override string Serial => m_Serial;

		public override DeviceCategory Category => DeviceCategory.MIFI;

		public override Version Version => new Version(1, 0, 0);

		public override void LoadProperties(PropertyBag properties) {
			base.LoadProperties(properties);
			// If the key is missing or does not hold a string, Serial keeps its previous value,
			// which is null on a new device.
			if (properties.ValueExists("KEY_SERIAL_NUMBER", typeof(string))) {
				m_Serial = (string)properties["KEY_SERIAL_NUMBER"];
			}
		}

		public void Parse(SerializedPackage package) {
			// Packages without a timestamp are dropped without notice, because the decoder is
			// called with a time.
			if (package.TimeStamp.HasValue) {
				m_decoder.ProcessPackage(package.Data, package.TimeStamp.Value);
			}
		}

		public void Parse(JsonSerializedPackage package) {
		}

		/// <summary>
		/// This stores only the message and does not change the Status property; the same status is
		/// passed twice in the event arguments.
		/// </summary>
		public void SetStatus(OnlineStatus status, string message) {
			StatusMessage = message;
			if (StatusChanged != null) {
				StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, status, status, -1));
			}
		}

		public void SetWriter(IRecordingWriter writer) {
			m_decoder = new TCMSerialDecoder(writer, TCM4xDeviceType.TCM40, TypeID, Serial, DumpData);
		}

		public void Stop() {
		}

		public void ReStart() {
		}

		public void Initialize() {
		}

		public void Start() {
		}

		public OnlineStatus Status {
			get {
				return m_status;
			}
			set {
				m_status = value;
			}
		}

		public string StatusMessage {
			get {
				return m_message;
			}
			set {
				m_message = value;
			}
		}

		public bool RequiresInitialization => false;

		public bool IsInitialized => true;

		TimeSpan? IOnlineDevice.DataTimeout => base.DataTimeout;

		public object CreateSerialDecoder(IRecordingWriter writer) {
			return new TCMSerialDecoder(writer, TCM4xDeviceType.TCM40, TypeID, Serial, DumpData);
		}

		public object GetSerialDecoder() {
			return m_decoder;
		}
	}
}
