using System;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
	/// <summary> Plugin containing device configurator and creators. </summary>
	public abstract class DevicePlugin : IDevicePlugin
	{
		#region Fields

		private PluginStatus _status;

		#endregion Fields

		#region Methods

		/// <summary> Creates a device. </summary>
		/// <returns> The created device. </returns>
		public abstract IDevice CreateDevice();

		/// <summary> Creates a device listener. </summary>
		/// <returns> The created device listener. </returns>
		public abstract IDeviceListener CreateListener();

		/// <summary> Converts this object to a string representation. </summary>
		/// <returns> The converted object as a string. </returns>
		public override string ToString()
		{
			// Category decides the display suffix. Categories other than Ambulatory and Online
			// show the bare name.
			if (Category == DeviceCategory.DownloadRecorder)
			{
				return string.Format("{0} ({1})", Name, CommonStrings.Strings.ambulatory);
			}
			else if (Category == DeviceCategory.OnlineRecorder)
			{
				return string.Format("{0} ({1})", Name, CommonStrings.Strings.online);
			}
			else
			{
				return Name;
			}
		}

		#endregion Methods

		#region Properties

		/// <summary> Gets a value indicating whether this add-in can create a new device. </summary>
		/// <remarks> Some device plugins should only create dummy sensors. This is the case if such a sensor already exists. If set to false this plugin will only be used to create dummy sensors (of the same type) in the configuration window. </remarks>
		/// <value> true if this add-in can create device, false if not. </value>
		public abstract bool CanCreate { get; }

		/// <summary> Gets the device category. </summary>
		/// <value> The category. </value>
		public abstract DeviceCategory Category { get; }

		/// <summary> Gets a physician friendly description of the device. </summary>
		/// <value> The description. </value>
		public virtual string Description
		{
			get { return string.Empty; }
		}

		/// <summary> Gets an image representing this device. </summary>
		/// <value> The image representing the device. </value>
		public virtual System.Drawing.Image Image
		{
			get { return null; }
		}

		/// <summary> Gets the identifier of the device plugin. </summary>
		/// <value> The identifier. </value>
		public abstract string ID { get; }

		/// <summary> Gets a value indicating whether this device is virtual. </summary>
		/// <remarks> Virtual devices can be used to feed the acquisition with offline data for testing. </remarks>
		/// <value> true if this add-in is virtual, false if not. </value>
		public virtual bool IsVirtual
		{
			get { return false; }
		}

		/// <summary> Licensing information. </summary>
		/// <value> A LicensingStatus value. </value>
		public LicensingStatus Licensing
		{
			// Licensing is probed by creating a real device, so each read of this property pays
			// the cost of construction and then disposes the device when it is disposable. Only
			// LicenseException maps to NotLicensed; other exceptions from CreateDevice propagate
			// to the caller.
			get
			{
				try
				{
					IDevice device = this.CreateDevice();
					// The device is not disposed if the IDisposable check or Dispose itself
					// throws. A LicenseException raised by Dispose is still reported as
					// NotLicensed.
					if (device is IDisposable)
					{
						(device as IDisposable).Dispose();
					}

					return LicensingStatus.HasValidLicense;
				}
				catch (System.ComponentModel.LicenseException)
				{
					return LicensingStatus.LicenseIsInvalid;
				}
			}
		}

		/// <summary> Gets a friendly name of the device type. </summary>
		/// <value> The friendly name of the type. </value>
		public abstract string Name { get; }

		/// <summary> Gets or sets the plugin status. </summary>
		/// <value> The status. </value>
		public PluginStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary> Gets who supplied the plugin. </summary>
		/// <value> The supplier name. </value>
		public string Supplier
		{
			get { return CommonStrings.Strings.telmeTec; }
		}

		/// <summary> Gets the supplier's website. </summary>
		/// <value> The supplier website. </value>
		public string SupplierURL
		{
			get { return CommonStrings.Strings.telmeTecURI; }
		}

		/// <summary> Gets an enum value specifying the type of the plugin. </summary>
		/// <value> The type. </value>
		public PluginType Type
		{
			get { return PluginType.Device; }
		}

		/// <summary> Gets the version. </summary>
		/// <value> The version. </value>
		public Version Version
		{
			// Fixed at 1.0.0 for every device plugin, and it is not virtual, so subclasses cannot
			// report their own version here.
			get { return new Version(1, 0, 0); }
		}

		#endregion Properties
	}
}
