/*
 * Turns a WinForms MessageBoxIcon into a bitmap of the matching Windows shell stock icon.
 * GetStockIconIdForMessageBoxIcon picks the stock icon id. GetMessageBoxImage asks
 * SHGetStockIconInfo for an icon handle, copies it into a Bitmap and then destroys the handle.
 */
using System;
using System.Drawing;
using Lorvitor.SystemUtilities.Images;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lorvitor.SystemUI.Images
{
    public class SystemImages
    {
        /// <summary>
        /// Sequential Unicode layout for the shell call. cbSize must hold the struct's size before
        /// the call, and szPath is a fixed 260-character buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHSTOCKICONINFO
        {
            public uint cbSize;
            public IntPtr hIcon;
            public int iSysIconIndex;
            public int iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        /// <summary>
        /// SHGSI_ICON asks the call to fill hIcon. SHGSI_ICONLOCATION and SHGSI_LARGEICON are zero,
        /// so they are the defaults.
        /// </summary>
        [Flags]
        public enum SHGSI : uint
        {
            SHGSI_ICONLOCATION = 0x0,
            SHGSI_ICON = 0x000000100,
            SHGSI_SYSICONINDEX = 0x000004000,
            SHGSI_LINKOVERLAY = 0x000008000,
            SHGSI_SELECTED = 0x000010000,
            SHGSI_LARGEICON = 0x0,
            SHGSI_SMALLICON = 0x000000001,
            SHGSI_SHELLICONSIZE = 0x000000004
        };

        [DllImport("Shell32.dll", SetLastError = false, ExactSpelling = false)]
        public static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        public static Image GetMessageBoxImage(MessageBoxIcon icon)
        {
            var iconInfo = new SHSTOCKICONINFO();
            iconInfo.cbSize = (uint) Marshal.SizeOf(typeof(SHSTOCKICONINFO));

            // A failing HRESULT becomes an exception, so hIcon is never read after a failed call.
            Marshal.ThrowExceptionForHR(SHGetStockIconInfo(GetStockIconIdForMessageBoxIcon(icon), SHGSI.SHGSI_ICON,
                ref iconInfo));

            // ToBitmap creates a new Bitmap, so the icon handle can be destroyed right away; the
            // caller owns the returned image.
            var img = Icon.FromHandle(iconInfo.hIcon).ToBitmap();
            DestroyIcon(iconInfo.hIcon);

            return img;
        }

        /// <summary>
        /// Error and Stop share Hand's value, and Warning shares Exclamation's. Every other value,
        /// including None and Asterisk, maps to the info icon.
        /// </summary>
        public static SHSTOCKICONID GetStockIconIdForMessageBoxIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    return SHSTOCKICONID.SIID_ERROR;
                case MessageBoxIcon.Question:
                    return SHSTOCKICONID.SIID_HELP;
                case MessageBoxIcon.Exclamation:
                    return SHSTOCKICONID.SIID_WARNING;
                default:
                    return SHSTOCKICONID.SIID_INFO;
            }
        }
    }
}
