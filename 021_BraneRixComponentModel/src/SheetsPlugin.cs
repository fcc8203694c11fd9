using System;
using System.Drawing;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a plugin that provides sheets.
    /// </summary>
    public abstract class SheetsPlugin : IPlugin, ISheetPlugin
    {
        /// <summary>
        /// Backing store for Status; this base class only stores the value.
        /// </summary>
        private PluginStatus _status;

        /// <summary>
        /// Gets a description of this plugin.
        /// </summary>
        /// <value>Returns <see cref="System.String.Empty"/> by default.</value>
        /// <seealso cref="IPlugin.Description" />
        public virtual string Description
        {
            get { return String.Empty; }
        }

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
        /// Gets the version information of the plugin.
        /// </summary>
        /// <value>A version description object for this pluigin.</value>
        /// <seealso cref="IPlugin.Version" />
        public abstract System.Version Version { get; }

        /// <summary>
        /// Gets the plugin type which is <see cref="PluginType.Sheet"/>.
        /// </summary>
        /// <value>The type of this plugin.</value>
        /// <seealso cref="IPlugin.Type" />
        public PluginType Type
        {
            // Always Sheet; the property is not virtual, so derived plugins cannot change it.
            get { return PluginType.Sheet; }
        }

        /// <summary>
        /// Returns whether the plugin allows regular users to be able to close instances of this sheet type.
        /// </summary>
        public virtual bool AllowClose
        {
            // True by default, so users may close sheets of this type.
            get { return true; }
        }

        /// <summary>
        /// Gets the licensing status of the plugin.
        /// </summary>
        /// <value>Tries to instantiate the sheet plugin object to check licensing.</value>
        /// <seealso cref="IPlugin.Licensing" />
        /// <seealso cref="LicensingStatus" />
        /// <seealso cref="CreateSheet(BraneRix.ComponentModel.IWorkspace)" />
        public LicensingStatus Licensing
        {
            get
            {
                // Licensing is probed by creating a sheet with a null workspace, so
                // CreateSheet(IWorkspace) must accept null.
                try
                {
                    // The probe sheet is discarded. A LicenseException means Unlicensed, and other
                    // exceptions reach the caller.
                    this.CreateSheet(null);
                    return LicensingStatus.HasValidLicense;
                }
                catch (System.ComponentModel.LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        /// <summary>
        /// Gets the supplier name of the plugin.
        /// </summary>
        /// <value>Returns the value "Sample Devices Inc.".</value>
        public virtual string Supplier
        {
            // A fixed supplier name that derived plugins may override.
            get { return "Sample Devices Inc."; }
        }

        /// <summary>
        /// Gets the supplier URL of the plugin.
        /// </summary>
        /// <value>Returns the value "http://www.vendor.example".</value>
        public virtual string SupplierURL
        {
            get { return "http://www.vendor.example"; }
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
        /// Creates a new instance of the sheet that this plugin controls. The sheet is created from restored property bag data.
        /// </summary>
        /// <param name="workspace">the workspace in which the sheet should be added.</param>
        /// <param name="name">the name to attribute to the sheet.</param>
        /// <param name="data">A parameter that hold the state for the new sheet.</param>
        /// <returns>A new instance of the <see cref="ISheet"/> that this plugin controls.</returns>
        /// <remarks>In the default implementation, this method simply calls the <see cref="SheetsPlugin.CreateSheet(IWorkspace, string)"/> method, and ignores the data parameter.</remarks>
        public virtual BraneRix.ComponentModel.ISheet CreateSheet(BraneRix.ComponentModel.IWorkspace workspace, string name, object data)
        {
            // The default ignores the restored data and creates a fresh sheet with the given name.
            return CreateSheet(workspace, name);
        }

        /// <summary>
        /// Gets a value indicating if instantiating the sheet multiple times is allowed by the plugin
        /// </summary>
        /// <value>Returns <see cref="InstanceCount.AllowMany"/></value>
        public virtual InstanceCount InstanceCount
        {
            // By default, any number of sheets of this type may be opened.
            get { return InstanceCount.AllowMany; }
        }

        /// <summary>
        /// Returns a printable format of this object.
        /// </summary>
        /// <returns>
        /// Returns the <see cref="Name"/> property value.
        /// </returns>
        public override string ToString()
        {
            // Returning Name lets list controls show the plugin by its display name.
            return Name;
        }

        /// <summary>
        /// Gets a tab image for the sheet.
        /// </summary>
        /// <value>Returns <see langword="null"/>.</value>
        public System.Drawing.Image TabImage
        {
            // Always null, and the property is not virtual, so derived plugins cannot supply a tab
            // image here.
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating the category group that the sheet belongs to.
        /// </summary>
        /// <value>Returns a group category value of 1 by default.</value>
        public virtual int GroupCategory
        {
            // Sheets fall in group 1 unless a plugin overrides this.
            get { return 1; }
        }

        /// <summary>
        /// Returns a new instance of the sheet that this plugin controls. 
        /// </summary>
        /// <param name="workspace">the workspace in which the sheet should be added.</param>
        /// <returns>A new instance of the <see cref="ISheet"/> that this plugin controls.</returns>
        public abstract ISheet CreateSheet(IWorkspace workspace);

        /// <summary>
        /// Returns a new instance of the sheet that this plugin controls. 
        /// </summary>
        /// <param name="workspace">the workspace in which the sheet should be added.</param>
        /// <param name="name">the name to attribute to the sheet.</param>
        /// <returns>A new instance of the <see cref="ISheet"/> that this plugin controls.</returns>
        public abstract ISheet CreateSheet(IWorkspace workspace, string name);

        /// <summary>
        /// Gets the category value of the sheet.
        /// </summary>
        /// <value>A category value indicating what category this sheet belongs to.</value>
        /// <seealso cref="ISheet.Category" />
        public abstract SheetCategory Category { get; }

        /// <summary>
        /// Gets the thumbnail image of the sheet.
        /// </summary>
        /// <value>An image object of the thumbnail image.</value>
        /// <seealso cref="ISheet.Thumbnail" />
        public abstract Image Thumbnail { get; }

        /// <summary>
        /// Gets the <see cref="System.Type"/> of the sheet.
        /// </summary>
        /// <value>a type object of the sheet.</value>
        public abstract System.Type SheetType { get; }
    }
}
