/*
 * Declares delegate signatures for handing managed callbacks to native Windows APIs; the private
 * constructor prevents instances.
 */
using System;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Core
{
	//http://msdn.microsoft.com/en-us/library/windows/desktop/aa363858(v=vs.85).aspx
	//https://support.microsoft.com/en-gb/help/322091/how-to-read-from-a-file-asynchronously-in-visual-c

	public sealed class NativeDelegates
	{
		private NativeDelegates()
		{ }

		/// <summary>
		/// The message is marshalled as a UTF-16 string.
		/// </summary>
		public delegate int InstallUiHandler(IntPtr pvContext, uint iMessageType, [MarshalAs(UnmanagedType.LPWStr)]string szMessage);

		public delegate void OVERLAPPED_COMPLETION_ROUTINE(uint dwErrorCode, uint dwNumberOfBytesTransferred, ref NativeStructs.OVERLAPPED lpOverlapped);
	}
}
