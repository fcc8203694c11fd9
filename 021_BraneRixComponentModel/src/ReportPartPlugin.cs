using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a plugin that provides a report part.
    /// </summary>
    public abstract class ReportPartPlugin : IReportPartPlugin
    {
        /// <summary>
        /// Backing store for Status; this base class only stores the value.
        /// </summary>
        private PluginStatus _status;

        /// <summary>
        /// Gets a value representing the report part category
        /// </summary>
        public abstract string Category { get; }

        /// <summary>
        /// Gets a value representing if the report is a comparison report can use more than one session
        /// </summary>
        public virtual bool ComparisonPart { get { return false; } }

        /// <summary>
        /// Gets a description of this plugin.
        /// </summary>
        /// <value>Returns <see cref="System.String.Empty"/> by default.</value>
        /// <seealso cref="IPlugin.Description" />
        public virtual string Description
        {
            get { return string.Empty; }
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
        /// <seealso cref="IPlugin.Licensing" />
        /// <seealso cref="LicensingStatus" />
        public LicensingStatus Licensing
        {
            // Report parts need no license unless HasLicense is overridden to return true.
            get
            {
                // no license required
                if (!HasLicense)
                {
                    // When no license is required, no part is created to probe licensing.
                    return LicensingStatus.NoneRequired;
                }

                try
                {
                    // The probe passes a null workspace, so CreateReportPart must accept null when
                    // HasLicense is true. A LicenseException means Unlicensed, and other
                    // exceptions reach the caller.
                    IReportPart r = CreateReportPart(null);
                    // The probe part is disposed when it supports IDisposable, so a check keeps
                    // nothing alive.
                    if (r is IDisposable)
                    {
                        ((IDisposable)r).Dispose();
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
        /// Gets the plugin type which is <see cref="PluginType.ReportPart"/>.
        /// </summary>
        /// <value>The type of this plugin.</value>
        /// <seealso cref="IPlugin.Type" />
        public PluginType Type
        {
            get { return PluginType.ReportPart; }
        }

        /// <summary>
        /// Gets or sets the status of the plugin.
        /// </summary>
        /// <value>The status of the plugin.</value>
        /// <seealso cref="IPlugin.Status" />
        /// <seealso cref="PluginStatus" />
        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Returns a new instance of the report part object of this plugin.
        /// </summary>
        /// <param name="workspace">The workspace which this report part object will belong to..</param>
        /// <returns>a new instance of the report part object.</returns>
        public abstract IReportPart CreateReportPart(IWorkspace workspace);

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        /// <value>The unique id of the plugin.</value>
        /// <seealso cref="IPlugin.ID" />
        public abstract string ID { get; }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        /// <value>The name of the plugin.</value>
        /// <seealso cref="IPlugin.Name" />
        public abstract string Name { get; }

        /// <summary>
        /// Gets a thumbnail image of the report part.
        /// </summary>
        /// <value>a thumbnail image.</value>
        public abstract Image Thumbnail { get; }

        /// <summary>
        /// Gets the version information of the plugin.
        /// </summary>
        /// <value>A version description object for this pluigin.</value>
        /// <seealso cref="IPlugin.Version" />
        public abstract System.Version Version { get; }

        /// <summary>
        /// Gets a value representing if the report part has a license that needs to be validated.
        /// </summary>
        protected virtual bool HasLicense
        {
            // False by default, so Licensing reports NoLicenseRequired without creating a part.
            get { return false; }
        }

        /// <summary>
        /// Returns a new instance of the editor object of this plugin.
        /// </summary>
        /// <returns>a new instance of the editor object; or <see langword="null"/> if no editing is required.</returns>
        public abstract Control CreateEditor();
    }
}
