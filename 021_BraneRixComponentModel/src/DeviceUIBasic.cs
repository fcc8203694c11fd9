/*
 * Callback signature acting on a device within a workspace, returning nothing.
 */
namespace BraneRix.ComponentModel
{
    public delegate void DeviceUIBasic(IWorkspace workspace, IDevice deivce);
}
