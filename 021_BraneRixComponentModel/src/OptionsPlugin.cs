/*
 * Base class for options-page plugins. Subclasses supply ID, Name, Version and CreateUI, while the
 * supplier details and PluginType.Options are fixed. Licensing is found by trying to build the UI.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace BraneRix.ComponentModel
{
	public abstract class OptionsPlugin : IPlugin
	{
		private PluginStatus _status;
		public abstract string ID
		{
			get;
		}
		public abstract string Name
		{
			get;
		}
		public abstract Version Version
		{
			get;
		}
		public virtual string Description
		{
			get
			{
				return string.Empty;
			}
		}
		public string Supplier
		{
			get
			{
				return "Example Devices Inc.";
			}
		}
		public string SupplierURL
		{
			get
			{
				return "http://www.vendor.example";
			}
		}
		/// <summary>
		/// Calls CreateUI with null application and properties and discards the control, so
		/// CreateUI must accept nulls. Only a LicenseException counts as invalid; any other
		/// exception reaches the caller.
		/// </summary>
		public LicensingStatus Licensing
		{
			get
			{
				LicensingStatus result;
				try
				{
					this.CreateUI(null, null);
					result = LicensingStatus.HasValidLicense;
				}
				catch (LicenseException)
				{
					result = LicensingStatus.LicenseIsInvalid;
				}
				return result;
			}
		}
		public PluginType Type
		{
			get
			{
				return PluginType.Options;
			}
		}
		public PluginStatus Status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
			}
		}
		public abstract System.Windows.Forms.Control CreateUI(IApplication application, object properties);
		public override string ToString()
		{
			return this.Name;
		}
	}
}
