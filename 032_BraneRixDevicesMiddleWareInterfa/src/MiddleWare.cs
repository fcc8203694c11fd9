/*
 * Manages the native middleware library's lifetime through a lazily created shared instance and
 * forwards the library's global events to a managed event. It also offers device scanning,
 * amplifier selection and liveness checks. InitializeMiddleWare starts the library and registers
 * the event callback. DestroyMiddleWare shuts the library down and drops the instance, so the next
 * access builds a new one. Nonzero native return codes become ApplicationExceptions through
 * ProcessMiddlewareErrorCodes, except inside Initialize, where they are discarded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BraneRix.Devices.MiddleWareInterface
{
	public class MiddleWare
	{	
		#region DLL Imports
		/// <summary>
		/// Signatures for callbacks invoked by native code; they must match the native
		/// function-pointer types.
		/// </summary>
		public delegate void EventCallbackHandler(int eventType, int data, IntPtr ptr);
		public delegate void DataCallbackHandler(int blockID, IntPtr dataBuffer, uint byteSize, IntPtr ptr);
		public delegate void ImpedanceCallbackHandler(IntPtr impedanceBuffer, uint sizedata, IntPtr ptr);
		public delegate void SPIDataCallbackHandler(IntPtr data, uint dataSize, IntPtr ptr);	
		public delegate void SerialPortCallbackHandler(uint port, uint size, IntPtr ptr);
		public delegate void CatchUpCallbackHandler(IntPtr ptr);
		public delegate void RepeatingSerialCallbackHandler(uint port, IntPtr buffer, uint bufferSize, IntPtr ptr);
		[DllImport ("MiddlewareWrapper.dll", EntryPoint = "Initialize")]
		private static extern int	InitializeM();
		[DllImport ("MiddlewareWrapper.dll", EntryPoint = "Destroy")]
		private static extern int	DestroyM();
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int                ScanForDevices(ref int numDevices);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int AliveBySerial([MarshalAs (UnmanagedType.LPWStr)] string serialNumber, [MarshalAs (UnmanagedType.I1)] ref byte alive);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int SelectAmplifierBySerialNumber([MarshalAs (UnmanagedType.LPWStr)] string serialNumber, ref int id, int ampID);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int SelectAmplifierByDeviceName([MarshalAs (UnmanagedType.LPWStr)] string deviceName, ref int id, int ampID);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int GetMiddleWareVersion(ref int dwVersion);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int GetTornadoDeviceVersion(ref int dwMajorVer, ref int dwMinorVer, ref int dwBuild);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int SetGlobalEventFunc(EventCallbackHandler funcPtr);
		[DllImport ("MiddlewareWrapper.dll")]
		private static extern int UpdateStatus();
		#endregion
		
		#region Singleton Methods
		private static MiddleWare _instance;
		public static MiddleWare Instance 
		{
			get 
			{
				// The object is created on the first read, so this property never returns null.
				if (_instance == null)
				{
					_instance = new MiddleWare ();
				}
				
				return _instance;
			} 
		}
		
		public static void InitializeMiddleWare ()
		{
			if (Instance != null)
			{
				Instance.Initialize ();
			}
		}
		
		public static void DestroyMiddleWare ()
		{
			if(_instance != null)
			{
				_instance.Destroy ();
				// Clearing the field makes the next Instance read create a fresh, uninitialized
				// object.
				_instance = null;
			}
		}
		
		/// <summary>
		/// Per-instance lock, used only by UpdateDeviceStatus.
		/// </summary>
		private object SyncRoot = new object();
		
		public MiddleWare ()
		{
			// The delegate is held in a field so it stays reachable while native code keeps its
			// function pointer. A delegate created inline at registration could be collected while
			// callbacks still arrive.
			_globalEventHandler = new EventCallbackHandler (OnGlobalEvent);
		}

		#endregion
		
		#region Public Events
		public event EventHandler<AmplifierEventArgs> GlobalEvent;
		#endregion
		
		#region Public Methods
		public void Initialize ()
		{
			// Exceptions from either step are swallowed, so callers get no signal of failure. If
			// InitializeM fails, the event callback is never registered.
			try
			{				
				MiddleWareUtilities.ProcessMiddlewareErrorCodes (InitializeM (), "Failed to initialize middleware");
                MiddleWareUtilities.ProcessMiddlewareErrorCodes(SetGlobalEventFunc(_globalEventHandler), "Failed to set global event handler");
			}
			catch (Exception)
			{
			}	
		}	
		
		private void OnGlobalEvent (int eventType, int data, IntPtr ptr)
		{
			// Events raised before any handler subscribes are dropped.
			if (GlobalEvent != null)
			{
				GlobalEvent (this, new AmplifierEventArgs (eventType, data, ptr));
			}
		}
		        
		public void Destroy ()
		{
			MiddleWareUtilities.ProcessMiddlewareErrorCodes (DestroyM (), "Failed to destroy middleware");
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Every read performs a fresh native scan.
		/// </summary>
		public int NumberOfDevices
		{
			get
			{
				int numDevices = 0;
				MiddleWareUtilities.ProcessMiddlewareErrorCodes (ScanForDevices (
					ref numDevices), "Failed to get the number of devices");
				
				return numDevices;
			}
		}
		
		public DeviceInfo[] DeviceInfos
		{
			get
			{	
				// Rescans once, then asks for each index from 0 to the count minus one. An index
				// whose info cannot be read adds a null entry, so the array length always equals
				// the scanned count.
				int numDevices = NumberOfDevices;
				var deviceInfos = new List<DeviceInfo>();
				for (int i = 0; i < numDevices; i++)
				{	
					var info = DeviceInfo.GetDeviceInfo(i);
					deviceInfos.Add(info);
				}
                return deviceInfos.ToArray();
			}
		}
		#endregion
		
		#region Public Methods
		public Amplifier SelectAmplifier (DeviceInfo info)
		{
            return SelectAmplifier(info.Serial);
		}

        public Amplifier SelectAmplifier(string serialNumber)
        {
            // Stays -1 if the native call succeeds without assigning an id, which leads to a null
            // return instead of an Amplifier.
            int id = -1;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SelectAmplifierBySerialNumber(serialNumber, ref id, 0),
                "Failed to select device by serial");

            if (id >= 0)
            {
                // Selection by serial always uses amplifier index 0.
                return new Amplifier(id, 0);
            }

            return null;
        }

        public Amplifier SelectAmplifierByName(string deviceName, int ampID)
        {
            int id = -1;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(SelectAmplifierByDeviceName(deviceName, ref id, ampID),
                "Failed to select device by name");


            if (id >= 0)
            {
                return new Amplifier(id, ampID);
            }

            return null;
        }

	    public bool IsAlive(DeviceInfo info)
	    {
	        return IsAlive(info.Serial);
	    }
        public bool IsAlive (string serial)
        {
            byte alive = 0;
            MiddleWareUtilities.ProcessMiddlewareErrorCodes(
                AliveBySerial (serial, ref alive), "Unable to find out if amp is alive");

            // Any nonzero byte counts as alive.
            return (alive == 0) ? false : true;
        }

        internal void UpdateDeviceStatus ()
		{
			// Serializes status updates made through this instance.
			lock (SyncRoot)
			{
				MiddleWareUtilities.ProcessMiddlewareErrorCodes (UpdateStatus (), "Failed to update status");
			}
		}
	    #endregion
		
		#region Privat Fields
		private EventCallbackHandler _globalEventHandler;
		#endregion
	}
}
