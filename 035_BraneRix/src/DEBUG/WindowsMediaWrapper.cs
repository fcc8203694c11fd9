/*
 * Exposes the native Windows Media metadata editor factory through P/Invoke.
 */
using System.Runtime.InteropServices;

namespace BraneRix.DEBUG {
    public class WindowsMediaWrapper {

	    /// <summary>
	    /// PreserveSig = false turns a failing HRESULT into a thrown exception.
	    /// </summary>
	    [DllImport("WMVCore.dll", EntryPoint = "WMCreateEditor", CharSet = CharSet.Unicode, ExactSpelling = true, PreserveSig = false, SetLastError = true)]
	    public static extern void CreateEditor([MarshalAs(UnmanagedType.Interface)] out IWMMetadataEditor2 ppEditor);

        private WindowsMediaWrapper() {
        }
    }
}
