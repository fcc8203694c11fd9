/*
 * Base class for plugins that create report parts and their editors. Subclasses supply the
 * identity, category, thumbnail and factories, and this class adds the plugin type, a settable
 * status and an optional license probe.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public abstract class ReportPartPlugin : IReportPartPlugin, IPlugin
    {
        private PluginStatus _status;
        public abstract string Category { get; }
        public abstract Image Thumbnail { get; }
        public abstract IReportPart CreateReportPart(IWorkspace workspace);
        public abstract string ID { get; }
        public abstract string Name { get; }
        public abstract Version Version { get; }
        public abstract Control CreateEditor();

        public virtual bool ComparisonPart
        {
            get { return false; }
        }

        public virtual string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Defaults to false, which makes Licensing report NoneRequired without creating any part.
        /// Override it to return true to turn the probe on.
        /// </summary>
        protected virtual bool HasLicense
        {
            get { return false; }
        }

        /// <summary>
        /// When a license is needed, a part is created with no workspace and disposed at once if it
        /// is disposable. A LicenseException means the license is invalid; other exceptions reach
        /// the caller.
        /// </summary>
        public LicensingStatus Licensing
        {
            get
            {
                if (!HasLicense)
                    return LicensingStatus.NoneRequired;

                try
                {
                    var part = CreateReportPart(null);
                    if (part is IDisposable)
                        (part as IDisposable).Dispose();
                    return LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        public PluginType Type
        {
            get { return PluginType.ReportPart; }
        }

        public PluginStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
