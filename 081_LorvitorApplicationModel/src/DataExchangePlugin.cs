using System;
using System.ComponentModel;

using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	/// <summary>
	/// Base class for data exchange plugins
	/// </summary>
	public abstract class DataExchangePlugin : IPlugin
	{
		/// <summary>
		/// Backing field only; the base class never changes it.
		/// </summary>
		PluginStatus _status;

		/// <inheritdoc />
		public abstract string ID { get; }
		/// <inheritdoc />
		public abstract string Name { get; }
		/// <summary>
		/// Creates a data exchange interface with the supplied settings
		/// </summary>
		/// <param name="application">The application that the Data Exchange Plugin is operating in/</param>
		/// <param name="settings">The settings object to use to configure the instance of the data exchange interface.</param>
		public abstract IDataExchange CreateExchangeInterface(IApplication application, object settings);
		/// <summary>
		/// Creates a data exchange properties control with the supplied settings
		/// </summary>
		/// <param name="application">The application that the Data Exchange Plugin is operating in/</param>
		/// <param name="settings">The settings object to use to configure the instance of the data exchange interface.</param>
		public abstract System.Windows.Forms.Control CreateExchangeProperties(IApplication application, object settings);

		/// <inheritdoc />
		public override string ToString()
		{
			// Used as display text, so a null Name gives a null string here.
			return Name;
		}

		/// <inheritdoc />
		public virtual string Description => string.Empty;
		/// <inheritdoc />
		public LicensingStatus Licensing
		{
			get
			{
				try
				{
					// Licensing is probed by building a real exchange interface with null
					// application and settings, so every CreateExchangeInterface override must
					// accept nulls and throw LicenseException when unlicensed. Any other exception
					// escapes this getter rather than meaning NotLicensed, and the built instance
					// is discarded.
					CreateExchangeInterface(null,null);
					return LicensingStatus.HasValidLicense;
				}
				catch (LicenseException)
				{
					return LicensingStatus.LicenseIsInvalid;
				}
			}
		}
		/// <inheritdoc />
		public PluginType Type => PluginType.DataExchange;
		/// <inheritdoc />
		public PluginStatus Status { get => _status; set=> _status = value; }

		/// <inheritdoc />
		public Version Version { get => new Version(1,0,0); }
	}

}
