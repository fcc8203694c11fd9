/*
 * Callback signature returning an array of UserControl instances for a workspace and device.
 */
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    public delegate UserControl[] DeviceUIWizard(IWorkspace workspace, IDevice device);
}
