/*
 * Base class for plugins that create sheets. Subclasses supply the identity, category, thumbnail,
 * sheet type and the two CreateSheet overloads. This class adds the plugin type, a settable
 * status, a license probe, and defaults for closing, instance count, tab image and group category.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public abstract class SheetsPlugin : IPlugin, ISheetPlugin
    {
        private PluginStatus _status;
        public abstract string ID { get; }
        public abstract string Name { get; }
        public abstract Version Version { get; }
        public abstract ISheet CreateSheet(IWorkspace workspace);
        public abstract ISheet CreateSheet(IWorkspace workspace, string name);
        public abstract SheetCategory Category { get; }
        public abstract Image Thumbnail { get; }
        public abstract Type SheetType { get; }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        public PluginType Type
        {
            get { return PluginType.Sheet; }
        }

        public virtual bool AllowClose
        {
            get { return true; }
        }

        /// <summary>
        /// Probes the license by creating a sheet with no workspace. A LicenseException means the
        /// license is invalid, other exceptions reach the caller, and the created sheet is not
        /// kept.
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                try
                {
                    CreateSheet(null);
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The base ignores data and forwards to the two-argument overload; override this to make
        /// use of data.
        /// </summary>
        public virtual ISheet CreateSheet(IWorkspace workspace, string name, object data)
        {
            return CreateSheet(workspace, name);
        }

        public virtual InstanceCount InstanceCount
        {
            get { return InstanceCount.AllowMany; }
        }

        public override string ToString()
        {
            return Name;
        }


        /// <summary>
        /// Not virtual, and always null in this class.
        /// </summary>
        public Image TabImage
        {
            get { return null; }
        }


        public virtual int GroupCategory
        {
            get { return 1; }
        }
    }
}
