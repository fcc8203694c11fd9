/*
 * Win32 message identifiers for non-client hit testing and key down and up, as Int32 constants.
 */
using System;

namespace Pelnelix.Utility.NativeMethods
{
	public struct WindowsMessages
	{
		public const Int32 WM_NCHITTEST = 0x84;
		public const Int32 WM_KEYDOWN = 0x0100;
		public const Int32 WM_KEYUP = 0x0101;
	}
}
