using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Represents a plugin that provides a signal export facility.
	/// </summary>
	public abstract class RecordingExportPlugin : IRecordingExportPlugin, Lorvitor.ComponentModel.IPlugin
	{
		/// <summary>
		/// Backing store for Status; this base class only stores the value and never reads or
		/// changes it itself.
		/// </summary>
		private PluginStatus _status;

		/// <summary>
		/// Gets the exports capabilities of this export plugin.
		/// </summary>
		/// <value>The export capabilities of this plugin.</value>
		/// <seealso cref="IRecordingExport.Caps" />
		public abstract RecordingExportCaps Caps { get; }

		/// <summary>
		/// Returns a new instance of the export object of this plugin.
		/// </summary>
		/// <returns>a new instance of the export object.</returns>
		/// <seealso cref="IRecordingExport" />
		public abstract IRecordingExport CreateExport();

		/// <summary>
		/// Gets the unique identifier of the plugin.
		/// </summary>
		/// <value>The unique id of the export plugin.</value>
		/// <seealso cref="IPlugin.ID" />
		public abstract string ID { get; }

		/// <summary>
		/// Gets the name of the plugin.
		/// </summary>
		/// <value>The name of the export plugin.</value>
		/// <seealso cref="IPlugin.Name" />
		public abstract string Name { get; }

		/// <summary>
		/// Returns a printable format of this object.
		/// </summary>
		/// <returns>
		/// Returns the <see cref="Name"/> property value.
		/// </returns>
		public override string ToString()
		{
			// Returning Name lets list and combo controls show the plugin by its display name.
			return Name;
		}

		/// <summary>
		/// Gets the version information of the plugin.
		/// </summary>
		/// <value>A version description object for this pluigin.</value>
		/// <seealso cref="IPlugin.Version" />
		public abstract Version Version { get; }

		/// <summary>
		/// Gets a list of main type filters that this plugin may consume.
		/// </summary>
		/// <value>Returns <see langword="null"/>, meaning no filters, by default.</value>
		/// <seealso cref="IPlugin.MainTypeFilters" />
		public virtual string[] MainTypeFilters
		{
			// Null means the plugin has no main type filters.
			get { return null; }
		}

		/// <summary>
		/// Gets if this plugin requires any exported signals to have the same sampling rates.
		/// </summary>
		/// <value>Returns <see langword="false"/> by default.</value>
		public virtual bool ForceSameSamplingRates
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a description of this plugin.
		/// </summary>
		/// <value>Returns <see cref="String.Empty"/> by default.</value>
		/// <seealso cref="IPlugin.Description" />
		public virtual string Description
		{
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the supplier name of the plugin.
		/// </summary>
		/// <value>Returns the value "Sample Devices Inc.".</value>
		/// <seealso cref="IPlugin.Supplier" />
		public string Supplier
		{
			get { return "Sample Devices Inc."; }
		}

		/// <summary>
		/// Gets the supplier URL of the plugin.
		/// </summary>
		/// <value>Returns the value "http://www.vendor.example".</value>
		/// <seealso cref="IPlugin.SupplierURL" />
		public string SupplierURL
		{
			get { return "http://www.vendor.example"; }
		}

		/// <summary>
		/// Gets the licensing status of the plugin.
		/// </summary>
		/// <value>Tries to instantiate the export object to check licensing.</value>
		/// <seealso cref="IPlugin.Licensing" />
		/// <seealso cref="LicensingStatus" />
		/// <seealso cref="CreateExport"/>
		public LicensingStatus Licensing
		{
			// Licensing is probed by building a real export: a LicenseException means Unlicensed,
			// and any other exception reaches the caller.
			get
			{
				try
				{
					// Every read of Licensing creates a new export, so CreateExport is run once
					// per check.
					IRecordingExport export = CreateExport();
					// The probe export is disposed when it supports IDisposable, so a licensing
					// check keeps nothing alive.
					if (export is IDisposable)
					{
						((IDisposable) export).Dispose();
					}
					return LicensingStatus.HasValidLicense;
				}
				catch (System.ComponentModel.LicenseException)
				{
					return LicensingStatus.LicenseIsInvalid;
				}
			}
		}

		/// <summary>
		/// Gets the plugin type which is <see cref="PluginType.RecordingExport"/>.
		/// </summary>
		/// <value>The type of this plugin.</value>
		/// <seealso cref="IPlugin.Type" />
		public PluginType Type
		{
			get { return PluginType.RecordingExport; }
		}

		/// <summary>
		/// Gets or sets the status of the plugin.
		/// </summary>
		/// <value>The status of the export plugin.</value>
		/// <seealso cref="IPlugin.Status" />
		/// <seealso cref="PluginStatus" />
		public PluginStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary>
		/// Gets file format(s) that this export tool supports.
		/// </summary>
		/// <value>Returns <see cref="String.Empty"/> by default.</value>
		public virtual string Filter
		{
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the file extension(s) that this export tool supports.
		/// </summary>
		/// <value>Returns <see cref="String.Empty"/> by default.</value>
		public virtual string Extension
		{
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the byte size the export will become if exporting the signals with the specified time periods.
		/// </summary>
		/// <param name="signals">The signal sources to export.</param>
		/// <param name="period">The time period to export.</param>
		/// <returns>The calculated byte size.</returns>
		public virtual ulong GetExportedSize(ISignal[] signals, Period period)
		{
			// Zero is the default when a derived plugin gives no size estimate.
			return 0;
		}

		// The newer IPlugin, which the program's loader (PluginLoader) looks for: both status enums
		// list the same names in the same order.
		Lorvitor.ComponentModel.PluginType Lorvitor.ComponentModel.IPlugin.Type => Lorvitor.ComponentModel.PluginType.RecordingExport;
		Lorvitor.ComponentModel.LicensingStatus Lorvitor.ComponentModel.IPlugin.Licensing => (Lorvitor.ComponentModel.LicensingStatus) Licensing;
		Lorvitor.ComponentModel.PluginStatus Lorvitor.ComponentModel.IPlugin.Status { get => (Lorvitor.ComponentModel.PluginStatus) Status; set => Status = (PluginStatus) value; }
	}
}
