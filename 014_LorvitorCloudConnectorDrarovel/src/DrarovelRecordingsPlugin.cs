using System;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace Lorvitor.CloudConnector.Drarovel
{
	/// <summary>
	/// Adds the cloud-study group type to the recording indexer. Study groups already saved in the
	/// indexer database are restored when the plugin registers.
	/// </summary>
	public class DrarovelRecordingsPlugin : IAppAddin
	{
		IApplication _application;

		#region IPlugin Members

		/// <summary>
		/// Gets the unique ID
		/// </summary>
		/// <value>The ID.</value>
		public string ID
		{
			get
			{
				return "TelmeTec.DrarovelCloudConnector";
			}
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return Strings.DRAROVELServices;
			}
		}

		/// <summary>
		/// Gets the name of the file.
		/// </summary>
		/// <value>The name of the file.</value>
		public string FileName
		{
			get
			{
				return GetType().Assembly.Location;
			}
		}

		/// <summary>
		/// Gets the description of this plugin
		/// </summary>
		/// <value>The description.</value>
		public virtual string Description
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the supplier.
		/// </summary>
		/// <value>The supplier.</value>
		public string Supplier
		{
			get
			{
				return "Example Vendor";
			}
		}

		/// <summary>
		/// Gets the supplier URL.
		/// </summary>
		/// <value>The supplier URL.</value>
		public string SupplierURL
		{
			get
			{
				return @"http://www.vendor.example";
			}
		}

		/// <summary>
		/// Gets the licensing status of the plugin
		/// </summary>
		/// <value>The licensing.</value>
		public LicensingStatus Licensing
		{
			get
			{
				return LicensingStatus.Optional;
			}
		}

		/// <summary>
		/// Gets the type of this plugin
		/// </summary>
		/// <value>The type of the plugin.</value>
		public PluginType Type
		{
			get
			{
				return PluginType.AppAddin;
			}
		}

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public PluginStatus Status { get; set; }

		/// <summary>
		/// Gets the version of the plugin.
		/// NOTE: The actual version, depends on the Framework and Core it is used in
		/// </summary>
		/// <value>The version.</value>
		public Version Version
		{
			get
			{
				return new Version(1, 0, 0, 0);
			}
		}

		/// <summary>
		/// Registers the specified application.
		/// </summary>
		/// <param name="application">The application.</param>
		public void Register(IApplication application)
		{
			_application = application;
			// This makes the group type available for new groups. Groups that already exist are
			// added separately below.
			application.RecordingIndexer.AddPossibleGroup(new DrarovelRecordingGroup());
			application.RecordingIndexer.IndexerClosing += OnIndexerClosing;

			// Groups saved in the indexer database are re-added here, so they reappear in the
			// library after a restart.
			var recordings = application.RecordingIndexer.DataDB.All<DrarovelRecordingGroup>().ConvertTo<DrarovelRecordingGroup>();
			foreach (DrarovelRecordingGroup recording in recordings)
			{
				application.RecordingIndexer.AddCustomGroup(recording);
			}
		}

		void OnIndexerClosing(object sender, EventArgs e)
		{
			// The handler only detaches itself, so the indexer holds no reference to this plugin
			// once it closes.
			_application.RecordingIndexer.IndexerClosing -= OnIndexerClosing;
		}

		/// <summary>
		/// Unregisters this plugin
		/// </summary>
		public void Unregister()
		{
		}
		#endregion
	}
}
