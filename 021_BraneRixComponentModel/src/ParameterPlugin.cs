/*
 * Base class for plugins that register parameters. Subclasses give ID, Name and Version and
 * implement OnRegisterParameters, which Register calls with the application. Licensing is always
 * reported valid, and Unregister removes nothing.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace BraneRix.ComponentModel
{
	public abstract class ParameterPlugin : IPlugin, IAppAddin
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
		public LicensingStatus Licensing
		{
			get
			{
				return LicensingStatus.HasValidLicense;
			}
		}
		public PluginType Type
		{
			get
			{
				return PluginType.Parameters;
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
		/// <summary>
		/// Register is the only path shown into OnRegisterParameters.
		/// </summary>
		public void Register(IApplication application)
		{
			this.OnRegisterParameters(application);
		}
		public void Unregister()
		{
		}
		protected abstract void OnRegisterParameters(IApplication application);
	}
}
