/*
 * Abstract base for task window plugins: subclasses must supply ID, Name and
 * CreateControl(workspace), while the other members have defaults of no image, right-hand
 * position, order 0, shown by default, no floating, an empty description and a valid licence. Type
 * and Version are not virtual, so every subclass reports TaskWindow and 1.0.0.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    // Defines a Task Window Plugin.
    public abstract class TaskWindowPlugin : ITaskWindowPlugin
    {
        #region ITaskWindowPlugin Members

        // Creates the control that this plugin represents.
        public abstract Control CreateControl(IWorkspace workspace);

        #endregion

        #region IPlugin Members

        public abstract string ID { get; }
        public abstract string Name { get; }
        /// <summary>
        /// default(Image) is null, so a plugin has no image unless it overrides this.
        /// </summary>
        public virtual System.Drawing.Image Image { get { return default(System.Drawing.Image); } }
        public virtual TaskWindowPosition Position { get { return TaskWindowPosition.Right; } }
        public virtual int TaskWindowOrder { get { return 0; } }
        public virtual bool Default { get { return true; } }
        public virtual bool AllowFloat { get { return false; } }
        public virtual string Description { get { return string.Empty; } }
        public virtual LicensingStatus Licensing { get { return LicensingStatus.HasValidLicense; } }
        public PluginType Type { get { return PluginType.TaskWindow; } }
        public PluginStatus Status { get; set; }
        /// <summary>
        /// A new Version object is built on each read.
        /// </summary>
        public System.Version Version { get { return new System.Version(1,0,0); } }

        #endregion
    }
}
