// Written from its caller COMInterface, which holds one and calls Release: the COM
// base interface's reference release, as the Win32 wrappers here name it.
namespace BraneRix.UI.Forms.Win32
{
    /// <summary>
    /// The COM reference a wrapper owns; Release gives the reference back and returns the count left.
    /// </summary>
    public interface IUnknown
    {
        int Release();
    }
}
