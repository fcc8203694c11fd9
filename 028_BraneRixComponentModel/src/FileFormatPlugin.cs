/*
 * Base for file-format plugins that both describe themselves and create scanners, implementing the
 * local IPlugin and ICreateScanner as well as the Lorvitor IPlugin. Subclasses supply the ID,
 * name, version, file type and scanner factory. The licensing status is found by trying to create
 * a scanner, and the Lorvitor members forward to the local ones by casting between same-shaped
 * enums.
 */
using System;
using System.ComponentModel;

namespace BraneRix.ComponentModel
{
	public abstract class FileFormatPlugin : ICreateScanner, IPlugin, Lorvitor.ComponentModel.IPlugin
	{
		private PluginStatus _status;

		#region IPlugin Members

		public abstract string ID { get; }
		public abstract string Name { get; }
		public abstract Version Version { get; }

		public PluginType Type
		{
			get { return PluginType.FileFormat; }
		}

		public virtual string Description
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Creates and discards a scanner on every read; a LicenseException means an invalid
		/// licence, while any other exception reaches the caller.
		/// </summary>
		public virtual LicensingStatus Licensing
		{
			get
			{
				try
				{
					CreateScanner();
					return LicensingStatus.HasValidLicense;
				}
				catch (LicenseException)
				{
					return LicensingStatus.LicenseIsInvalid;
				}
			}
		}

		public virtual string Supplier
		{
			get { return "Example Supplier"; }
		}

		public string SupplierURL
		{
			get { return "http://www.supplier.example"; }
		}

		/// <summary>
		/// The value is only stored here, and the Lorvitor Status setter writes through this
		/// property.
		/// </summary>
		public PluginStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public virtual bool SupportsAdditionalChannels(ISignal signal)
		{
			return false;
		}

		public override string ToString()
		{
			return Name;
		}

		// The newer IPlugin, which the program's loader (PluginLoader) looks for: both status enums
		// list the same names in the same order.
		Lorvitor.ComponentModel.PluginType Lorvitor.ComponentModel.IPlugin.Type => Lorvitor.ComponentModel.PluginType.FileFormat;
		Lorvitor.ComponentModel.LicensingStatus Lorvitor.ComponentModel.IPlugin.Licensing => (Lorvitor.ComponentModel.LicensingStatus) Licensing;
		Lorvitor.ComponentModel.PluginStatus Lorvitor.ComponentModel.IPlugin.Status { get => (Lorvitor.ComponentModel.PluginStatus) Status; set => Status = (PluginStatus) value; }

		#endregion

		#region ICreateScanner Members

		public abstract IScanner CreateScanner();
		public abstract string FileType { get; }

		#endregion
	}
}
