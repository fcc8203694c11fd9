/*
 * Abstract base for tool plugins: subclasses supply ID, Name, IsWorkspacePlugin and RunTool, and
 * may override Visible, Description and Licensing, which default to visible, empty and licensed.
 * Status is kept in a private field with no side effects, and Version is fixed at 1.0.0.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    // Defines a Plugin that provides additional tools for the application
    public abstract class ToolPlugin : IToolPlugin
    {
        PluginStatus _status;

        #region ICommandPlugin Members

        public abstract bool IsWorkspacePlugin { get; }
        /// <summary>
        /// Callers that leave out supressUI pass false.
        /// </summary>
        public abstract void RunTool(IWorkspace workspace, bool supressUI = false);

        #endregion

        #region IPlugin Members

        public abstract string ID { get; }
        public abstract string Name { get; }
        public virtual bool Visible { get { return true; } }
        public virtual string Description { get { return string.Empty; } }
        public virtual LicensingStatus Licensing { get { return LicensingStatus.HasValidLicense; } }
        /// <summary>
        /// Not virtual, so every tool reports Tool.
        /// </summary>
        public PluginType Type { get { return PluginType.Tool; } }
        public PluginStatus Status { get { return _status; } set { _status = value; } }
        public Version Version { get { return new Version(1, 0, 0); } }

        #endregion
    }
}
