/*
 * Copies one device's description out of the native middleware into a managed snapshot and exposes
 * its fields as read-only properties. GetDeviceInfo allocates unmanaged memory sized to the DI
 * layout and lets the native call fill it. It then marshals that memory into a DI object and wraps
 * it in a DeviceInfo, returning null when either the native call or the marshaling fails. Values
 * do not change after the call.
 */
using System;
using System.Runtime.InteropServices;

namespace BraneRix.Devices.MiddleWareInterface
{
	
	public class DeviceInfo
	{
		internal DeviceInfo (DeviceInfo.DI deviceInfo)
		{
			_deviceInfo = deviceInfo;
		}
		
		#region DLL Imports
	    [DllImport ("MiddlewareWrapper.dll")]
	    [return: MarshalAs(UnmanagedType.I4)]
	    private static extern int GetDeviceInfo (int deviceIndex, IntPtr ptr);
		#endregion
		
		#region Internal Data Structures
		/// <summary>
		/// Static, so the lock serializes GetDeviceInfo calls from every caller.
		/// </summary>
		private static object SyncRoot = new object();
	    /// <summary>
	    /// Field order, types and the 20-character fixed string buffers define the unmanaged layout
	    /// the native call writes, so they must stay in step with the native structure.
	    /// </summary>
	    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	    internal class DI
	    {
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
	        public string Name;
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
	        public string Serial;
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
	        public string Gateway;
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
	        public string IP;
	        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
	        public string NetworkMask;
	        [MarshalAs(UnmanagedType.I4)]
	        public int Type;
	        [MarshalAs(UnmanagedType.U4)]
	        public uint Version;
	        [MarshalAs(UnmanagedType.U4)]
	        public uint BasePort;
	        [MarshalAs(UnmanagedType.I4)]
	        public int NumberOfAmplifiers;
	        [MarshalAs(UnmanagedType.I1)]
	        public byte IsConnected;
	        [MarshalAs(UnmanagedType.I1)]
	        public byte IsRecording;
	        [MarshalAs(UnmanagedType.I1)]
	        public byte UsesDHCP;
	    }

	    /// <summary>
	    /// Values follow declaration order from 0, and the Type property casts the native int
	    /// straight to this enum.
	    /// </summary>
	    public enum AmplifierTypes
	    {
	        SIMULATOR_AMP,
	        AMP_CHAN_32,
	        AMP_SLEEP,
	        AMP_C_SERIES,
			AMP_V44,
	        EXT_SIMULATOR,
	        AMP_UNKNOWN,
	        ALL_AMP
	    };
		#endregion

		#region Public Properties
		public string Name { get { return _deviceInfo.Name; } }
		public string Serial { get { return _deviceInfo.Serial; } }
		public string Gateway { get { return _deviceInfo.Gateway; } }
		public string IP { get { return _deviceInfo.IP; } }
		public string NetworkMask { get { return _deviceInfo.NetworkMask; } }
		public AmplifierTypes Type { get { return (AmplifierTypes)_deviceInfo.Type; } }
		public int NumberOfAmplifiers { get { return _deviceInfo.NumberOfAmplifiers; } }
		public uint BasePort { get { return _deviceInfo.BasePort; } }
		/// <summary>
		/// Formats the version as uppercase hexadecimal without a prefix; for example, 418 becomes
		/// "1A2".
		/// </summary>
		public string Version { get { return _deviceInfo.Version.ToString ("X"); } }
		public bool IsConnected { get { return (_deviceInfo.IsConnected != 0); } }
		public bool IsRecording { get { return (_deviceInfo.IsRecording != 0); } }
		public bool UsesDHCP { get { return (_deviceInfo.UsesDHCP != 0); } }
		#endregion
		
		#region Public Methods
	    public static DeviceInfo GetDeviceInfo (int deviceIndex)
	    {
			lock (SyncRoot)
			{
		        // The buffer is freed in the finally block on every path, including the early
		        // returns.
		        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof (DI)));
		        try
		        {
			        if (GetDeviceInfo(deviceIndex, ptr) != 0)
			        {
			            // Releases any marshaler-owned memory referenced from the buffer before
			            // returning null.
			            Marshal.DestroyStructure(ptr, typeof (DI));
			            return null;
			        }
			        else
			        {
			            DI info = null;
			            try
			            {
			                // Copies the unmanaged data into a new managed DI; a failure here
			                // yields null rather than an exception.
			                info = (DI) Marshal.PtrToStructure(ptr, typeof (DI));
			                Marshal.DestroyStructure(ptr, typeof (DI));
			            }
			            catch
			            {
			                return null;
			            }
		
			            return new DeviceInfo(info);
			        }
		        }
		        finally
		        {
			        Marshal.FreeHGlobal(ptr);
		        }
			}
	    }
		#endregion
		
		#region Private Fields
		private DeviceInfo.DI _deviceInfo;
		#endregion
	}
}
