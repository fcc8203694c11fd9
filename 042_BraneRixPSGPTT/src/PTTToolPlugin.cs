using System.ComponentModel;
using System.Windows.Forms;

using Lorvitor.ComponentModel;

using Lorvitor.ApplicationModel;
using BraneRix.PSGPTT.Properties;
using BraneRix.DataEngine;
using BraneRix.Statistics;

namespace BraneRix.PSGPTT
{
    /// <summary>
    /// Defines a PTT tool plug-in.
    /// </summary>
    public class PTTToolPlugin : ToolPlugin
    {
        /// <summary>
        /// Derived from the plug-in framework to say that this plug-in targets the workspace level.
        /// </summary>
        public override bool IsWorkspacePlugin
        {
            get { return true; }
        }

        /// <summary>
        /// Derived from the plug-in framework with the task of creating a PTT signal.
        /// </summary>
        /// <param name="workspace">The current workspace context.</param>
        public override void RunTool(IWorkspace workspace, bool supressUI = false)
        {
            // The host window, if the workspace supplies one, becomes the dialog's owner.
            IWin32Window owner = (IWin32Window)workspace.GetService(typeof(IWin32Window));

            using (PTTToolDialog dialog = new PTTToolDialog(workspace))
            {
                dialog.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Derived from the plug-in framework to identify this plug-in.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.PTTTool"; }
        }

        /// <summary>
        /// Derived from the plug-in framework to name this plug-in.
        /// </summary>
        public override string Name
        {
            get { return Resources.CreatePTTSignal; }
        }

        /// <summary>
        /// Derived from the plug-in framework to verify the license state.
        /// </summary>
        public override LicensingStatus Licensing
        {
            // The license is probed by building the dialog with no workspace. This works because
            // the constructor only stores the workspace, and a LicenseException from construction
            // means the plug-in is unlicensed.
            get
            {
                try
                {
                    using (PTTToolDialog dialog = new PTTToolDialog(null))
                    {
                        return LicensingStatus.HasValidLicense;
                    }
                }
                catch (LicenseException)
                {
                    return LicensingStatus.LicenseIsInvalid;
                }
            }
        }
    }
}
