using System;
using System.Text;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Forms.Interop
{
	public class Win32API
	{
		#region Constants
		public const int FILE_ATTRIBUTE_NORMAL = 0x80;
		public const int FILE_ATTRIBUTE_READONLY = 0x1;
		public const int FILE_ATTRIBUTE_HIDDEN = 0x2;
		public const int FILE_ATTRIBUTE_SYSTEM = 0x4;
		public const int FILE_ATTRIBUTE_DIRECTORY = 0x10;
		public const int ILD_TRANSPARENT = 0x1;
		/// <summary>
		/// With SHGFI_ICON the caller owns the returned hIcon and must release it with DestroyIcon.
		/// </summary>
		public const int SHGFI_ICON = 0x100;
		public const int SHGFI_DISPLAYNAME = 0x200;
		public const int SHGFI_TYPENAME = 0x400;
		public const int SHGFI_ATTRIBUTES = 0x800;
		public const int SHGFI_SMALLICON = 0x1;
		/// <summary>
		/// Zero, so a large icon is returned whenever SHGFI_SMALLICON is not set.
		/// </summary>
		public const int SHGFI_LARGEICON = 0x0;    // 'Large icon
		/// <summary>
		/// The path need not exist. The shell uses dwFileAttributes instead.
		/// </summary>
		public const int SHGFI_USEFILEATTRIBUTES = 0x10;
		/// <summary>
		/// With this flag, SHGetFileInfo returns the system image list handle and fills iIcon.
		/// </summary>
		public const int SHGFI_SYSICONINDEX = 0x4000; // get system icon index
		public const int SHGFI_SHELLICONSIZE = 0x4;
		public const int SHGFI_EXETYPE = 0x2000;
		public const int SHGFI_LINKOVERLAY = 0x8000;
		public const int SHGFI_ATTR_SPECIFIED = 0x20000;
		public const int SHGFI_OPENICON = 0x2;

		#endregion

		#region Enum
		/// <summary>
		/// These are CSIDL values for the nFolder parameters below.
		/// </summary>
		public enum ShellFolder : int
		{
			Desktop = unchecked((int)0x0000),
			DesktopDirectory = unchecked((int)0x0010),
			MyComputer = 0x11,
			MyDocuments = 0x5,
			MyPictures = 0x27,
			History = 0x22,
			Favorites = 0x6,
			Fonts = 0x14,
			ControlPanel = 0x3,
			TemporaryInternetFiles = 0x20,
			MyNetworkPlaces = 0x13,
			NetworkNeighborhood = 0x12,
			ProgramFiles = 0x26,
			RecentFiles = 0x8,
			StartMenu = 0xB,
			Windows = 0x24,
			Printers = 0x4,
			RecycleBin = 0xA,
			Cookies = 0x21,
			ApplicationData = 0x1A,
			SendTo = 0x9,
			StartUp = 0x7
		}
		#endregion

		#region Structure
		/// <summary>
		/// Contains information about a file object.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct SHFILEINFO 
		{
			const int MAX_PATH=260;
			public IntPtr hIcon;
			public int iIcon;
			public int dwAttributes; 
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=MAX_PATH)]
			public string szDisplayName; 
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=80)]
			public string szTypeName; 
		}
		#endregion

		#region API Methods
		/// <param name="pszPath">A pointer to a null-terminated string of length MAX_PATH that contains the full path and file name of the file from which to obtain information.</param>
		/// <param name="dwFileAttributes">A combination of one or more file attribute flags (FILE_ATTRIBUTE_ values as defined in Winnt.h). If uFlags does not include the SHGFI_USEFILEATTRIBUTES flag, this parameter is ignored.</param>
		/// <param name="psfi">Receives the SHFILEINFO structure with the file information.</param>
		/// <param name="cbFileInfo">The size, in bytes, of the SHFILEINFO structure pointed to by the psfi parameter.</param>
		/// <param name="uFlags">The flags that specify the file information to retrieve. </param>
		/// <returns>Returns a value whose meaning depends on the uFlags parameter. </returns>
		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, out SHFILEINFO psfi, int cbFileInfo, int uFlags);

		/// <summary>
		/// This overload passes an item ID list, such as one from SHGetSpecialFolderLocation, in
		/// place of a path. It requires the SHGFI_PIDL flag, 0x8.
		/// </summary>
		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(IntPtr pszPath, int dwFileAttributes, out SHFILEINFO psfi, int cbFileInfo, int uFlags);

		/// <summary>
		/// Returns an HRESULT. The ppidl it receives must be freed with CoTaskMemFree.
		/// </summary>
		[DllImport("Shell32.DLL")]
		public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl); 

		/// <summary>
		/// lpszPath needs a capacity of at least MAX_PATH, 260 characters.
		/// </summary>
		[DllImport("Shell32.DLL", SetLastError=true)]
		public static extern bool SHGetSpecialFolderPath(int hwndOwner, StringBuilder lpszPath, int nFolder, bool fCreate); 

		/// <summary>
		/// Expects a root path such as "C:\" and returns a DRIVE_ type code.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern int GetDriveType(string driveLetter); 
		/// <summary>GetDriveType's value for a network drive (named by OpenRecordingDialog).</summary>
		public const int DRIVE_REMOTE = 4;

        #endregion
    }
}
