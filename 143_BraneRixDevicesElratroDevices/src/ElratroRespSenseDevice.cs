/*
 * Represents an online capnography device that takes serial packages and hands them to an
 * ElratroRespSenseSerialDecoder, while keeping an online status that subscribers follow through
 * StatusChanged. SetWriter must run before Parse, because it builds the decoder that Parse feeds.
 * SetWriter also moves the status to Online, and the first parsed package moves it to Recording.
 * The recording template is built from TypeID and the stored serial in the constructor and again
 * after settings load, and assignments through the RecordingTemplate property are ignored.
 * Initialize, Start, Stop and ReStart do nothing.
 */
using System;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;
using log4net;
using Lorvitor.CommonStrings;
namespace BraneRix.Devices.ElratroDevices
{
	public class ElratroRespSenseDevice : DeviceBase, IOnlineDevice, ISerialDecodingDevice
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(ElratroRespSenseDevice));
		/// <summary>
		/// Backing delegate for StatusChanged; the add and remove accessors replace it atomically
		/// instead of locking.
		/// </summary>
		private EventHandler<OnlineStatusChangeEventArgs> m_StatusChanged;
		/// <summary>
		/// Holds the SerialNumber_NC setting, which is separate from the SerialNumber property;
		/// SetRecording passes it in the bluetoothId position of CreateRecordingTemplate.
		/// </summary>
		private string m_SerialNumber;
		private OnlineStatus m_Status;
		/// <summary>
		/// Created by SetWriter and null until then; Parse dereferences it.
		/// </summary>
		private ElratroRespSenseSerialDecoder m_SerialDecoder;
		private string m_StatusMessage;
		public ElratroRespSenseDevice()
		{
			// m_SerialNumber is still null at this point, so the first template has no Bluetooth
			// id; OnLoadSettings builds it again once the setting is known.
			SetRecording();
		}
		public event EventHandler<OnlineStatusChangeEventArgs> StatusChanged
		{
			// Reads the current list, combines the handler, and publishes with CompareExchange
			// only if the field still holds that snapshot; if another thread changed it in
			// between, the loop retries with the newer list, so concurrent subscriptions are not
			// lost.
			add
			{
				EventHandler<OnlineStatusChangeEventArgs> current = this.m_StatusChanged;
				EventHandler<OnlineStatusChangeEventArgs> snapshot;
				do
				{
					snapshot = current;
					EventHandler<OnlineStatusChangeEventArgs> updated = (EventHandler<OnlineStatusChangeEventArgs>)Delegate.Combine(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<EventHandler<OnlineStatusChangeEventArgs>>(ref this.m_StatusChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
			// Same retry pattern as add, using Delegate.Remove; removing a handler that was never
			// added leaves the list as it was.
			remove
			{
				EventHandler<OnlineStatusChangeEventArgs> current = this.m_StatusChanged;
				EventHandler<OnlineStatusChangeEventArgs> snapshot;
				do
				{
					snapshot = current;
					EventHandler<OnlineStatusChangeEventArgs> updated = (EventHandler<OnlineStatusChangeEventArgs>)Delegate.Remove(snapshot, value);
					current = System.Threading.Interlocked.CompareExchange<EventHandler<OnlineStatusChangeEventArgs>>(ref this.m_StatusChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
		}
		private void SetRecording()
		{
			// The template carries one SPP channel with pin size 9 and an empty device serial.
			base.RecordingTemplate = ElratroUtilities.CreateRecordingTemplate(this.TypeID, this.m_SerialNumber, string.Empty, 9);
		}
		public override RecordingTemplate RecordingTemplate
		{
			get
			{
				return base.RecordingTemplate;
			}
			// Assignments are discarded, so the template can change only through SetRecording.
			set
			{
			}
		}
		public override string Name
		{
			get
			{
				return Strings.ElratroRespSenseName;
			}
		}
		public override string TypeID
		{
			get
			{
				// Must stay equal to the ID of ElratroRespSenseDevicePlugin, which reports the
				// same string.
				return "9E8D0C28-5749-41F2-837C-5FB08723ECC8";
			}
		}
		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}
		public override DeviceCategory Category
		{
			get
			{
				return DeviceCategory.CO2;
			}
		}
		/// <summary>
		/// Both keys are optional, and a missing key leaves the current value in place;
		/// SetRecording runs last so the template reflects whatever serial was loaded.
		/// </summary>
		protected override void OnLoadSettings(PropertyBag properties)
		{
			base.OnLoadSettings(properties);
			if (properties.ValueExists("SerialNumber", typeof(string)))
			{
				this.SerialNumber = (string)properties["SerialNumber"];
			}
			if (properties.ValueExists("SerialNumber_NC", typeof(string)))
			{
				this.m_SerialNumber = (string)properties["SerialNumber_NC"];
			}
			this.SetRecording();
		}
		protected override void OnSaveSettings(PropertyBag properties)
		{
			base.OnSaveSettings(properties);
			// Both values are written on every save, even when they are null.
			properties["SerialNumber"] = this.SerialNumber;
			properties["SerialNumber_NC"] = this.m_SerialNumber;
		}
		public string[] SupportedDevices
		{
			get
			{
				// A new array is built on each read, so callers cannot change the list through it.
				return new string[]
				{
					"5AAFA5E7-7959-4CF2-A519-AF8381963A2D",
					"FC482E4A-A7D5-438B-9B15-83E4FF847D53",
					"284E30A6-6287-4FBC-A009-BB33C0A3C674",
					"86C2C3BB-54A8-42c7-997A-8F0AC8F3ECF4"
				};
			}
		}
		public bool RequiresPinNumber
		{
			get
			{
				return false;
			}
		}
		public bool RequiresBluetoothID
		{
			get
			{
				return true;
			}
		}
		public OnlineStatus Status
		{
			get
			{
				return this.m_Status;
			}
			set
			{
				// Goes through SetStatus, so setting Status also clears StatusMessage and raises
				// StatusChanged.
				this.SetStatus(value, string.Empty);
			}
		}
		public string StatusMessage
		{
			get
			{
				return this.m_StatusMessage;
			}
			set
			{
				this.m_StatusMessage = value;
			}
		}
		public bool RequiresInitialization
		{
			get
			{
				return false;
			}
		}
		public bool IsInitialized
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Any earlier decoder is replaced. The new decoder registers its channels with this writer
		/// from its constructor.
		/// </summary>
		public void SetWriter(IRecordingWriter writer)
		{
			this.SetStatus(OnlineStatus.Online, string.Empty);
			this.m_SerialDecoder = new ElratroRespSenseSerialDecoder(writer, this.TypeID, base.Serial);
		}
		/// <summary>
		/// Returns a fresh decoder that is not stored, so Parse keeps using the one built by
		/// SetWriter.
		/// </summary>
		public object CreateSerialDecoder(IRecordingWriter writer)
		{
			return new ElratroRespSenseSerialDecoder(writer, this.TypeID, base.Serial);
		}
		public object GetSerialDecoder()
		{
			return this.m_SerialDecoder;
		}
		public void Initialize()
		{
		}
		public void Start()
		{
		}
		public void Stop()
		{
		}
		public void ReStart()
		{
		}
		/// <summary>
		/// The status switches to Recording on the first package, even one without a timestamp.
		/// Packages without a timestamp are then dropped, and the -1 package id is not read by the
		/// decoder.
		/// </summary>
		public void Parse(SerializedPackage package)
		{
			if (this.m_Status != OnlineStatus.Recording)
			{
				this.SetStatus(OnlineStatus.Recording, string.Empty);
			}
			if (package.TimeStamp.HasValue)
			{
				this.m_SerialDecoder.ProcessPackage(-1, package.Data, package.TimeStamp.Value);
			}
		}
		public void Parse(JsonSerializedPackage package)
		{
		}
		/// <summary>
		/// Raises StatusChanged on every call, even when the status does not change. The old status
		/// is captured before the overwrite, so the event arguments carry both the old and new
		/// values. Logging happens only when there are subscribers.
		/// </summary>
		public void SetStatus(OnlineStatus status, string message)
		{
			this.StatusMessage = message;
			OnlineStatus status2 = this.m_Status;
			this.m_Status = status;
			if (this.m_StatusChanged != null)
			{
				ElratroRespSenseDevice.Logger.DebugFormat("SetStatus({0}) for id={1}", status, this.ID);
				this.m_StatusChanged(this, new OnlineStatusChangeEventArgs(this, message, status2, this.m_Status, -1));
			}
		}
		/// <summary>
		/// The explicit interface implementation exposes the timeout kept by DeviceBase.
		/// </summary>
		TimeSpan? IOnlineDevice.DataTimeout
		{
			get
			{
				return base.DataTimeout;
			}
		}
	}
}
