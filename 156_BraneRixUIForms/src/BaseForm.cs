/*
 * Extends Form with two window-message behaviours that derived forms inherit. When
 * ForceActiveTitleBar is set, WndProc intercepts non-client activation messages so that a
 * deactivation of the active, visible form is followed at once by an activation repaint. When the
 * application is reactivated, the same activation is posted to the owner and to owned forms that
 * embed a BaseForm child with the flag set. The constructor also registers for device
 * notifications, and WndProc turns volume arrival and removal into OnDeviceVolumeChanged calls
 * that carry a drive root string. Bursts of device-node change messages are collapsed by a
 * one-shot timer into a single CheckForPortableMediaChanges call.
 */
using System;
using System.Data.Common;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Base form class that all application forms are to derive from (to reduce looking at
    /// a "shrunken" system window title when opening application windows
    /// </summary>
    public class BaseForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Win32 message and device-broadcast codes that WndProc compares against Message.Msg,
		/// Message.WParam and the broadcast header.
		/// </summary>
		static class NativeConstants
		{
			internal const int WM_NCACTIVATE = 0x086;
			internal const int WM_ACTIVATE = 0x006;
			internal const int WM_NCPAINT = 0x085;
			internal const int WM_ACTIVATEAPP = 0x001C;
			internal const int BROADCAST_QUERY_DENY = 0x424D5144;

			internal const int WM_DEVICECHANGE = 0x0219;
			
			internal const int DBT_DEVICEARRIVAL = 0x8000;
			
			internal const int DBT_DEVICEQUERYREMOVE = 0x8001;
			
			internal const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
			
			internal const int DBT_DEVTYP_VOLUME = 0x00000002; // drive type is logical volume
			
			internal const int DBT_DEVTYP_DEVICEINTERFACE = 5;
			internal const int DBT_DEVTYP_HANDLE = 6;


		}
		/// <summary>
		/// PostMessageW queues a message and returns at once. SendMessageW is used where the
		/// message must be processed before WndProc continues.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern bool PostMessageW(IntPtr handle, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll")]
		internal static extern IntPtr SendMessageW(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);





		/// <summary>
		/// Non-null only while a device-node change is waiting out its two-second delay. WndProc
		/// uses it as the guard that keeps a second timer from starting.
		/// </summary>
		System.Windows.Forms.Timer _checkForNewMediaDeviceTimer = null;


		bool _forceActiveTitleBar = false;
		/// <summary>
		/// Counts the deactivating WM_NCACTIVATE messages this form posted to itself on
		/// WM_ACTIVATEAPP. Each one that arrives decrements it and goes to the base handler instead
		/// of being answered with a forced active repaint.
		/// </summary>
		int _ignoreNcActivate = 0;
		
		public BaseForm() : base()
		{
			// RegisterForDeviceChange reads Handle, which creates the window handle here, during
			// construction.
			RegisterForDeviceChange(true);
		}


		public bool ForceActiveTitleBar
		{
			get { return _forceActiveTitleBar; }
			set { _forceActiveTitleBar = value; }
		}

        /// <summary>
        /// Returns the first direct child control of host that is a BaseForm, or null when host is
        /// null or has none. It does not test host itself, so a form is only found when it embeds a
        /// BaseForm among its Controls.
        /// </summary>
        BaseForm FindFormEx(Form host)
        {
			if (host != null)
			{
                Control.ControlCollection collection = host.Controls;
                for (int i = 0; i < collection.Count; i++)
                {
                    BaseForm formEx = collection[i] as BaseForm;
                    if (formEx != null)
                    {
                        return formEx;
                    }
                }
			}

			return null;
		}

		protected override void WndProc(ref Message m)
		{
			// Cases that already ran the base handler, or replaced it, clear this flag so the
			// message is not processed twice.
			bool callBaseWndProc = true;
			switch (m.Msg)
			{
		  case NativeConstants.WM_NCACTIVATE:
		   // This is a deactivation the form posted to itself: consume one pending count and let
		   // the final base call process it normally.
		   if (_forceActiveTitleBar && (m.WParam == IntPtr.Zero) && (_ignoreNcActivate > 0))
		   {
		       _ignoreNcActivate--;
		   }
		   else if (_forceActiveTitleBar && (m.WParam == IntPtr.Zero) && (ActiveForm == this) && this.Visible)
            {
                // The deactivation is processed first, then an activation is sent synchronously so
                // the title bar repaints as active right away. The final base call is skipped
                // because the message is already handled.
                base.WndProc(ref m);
                SendMessageW(this.Handle, NativeConstants.WM_NCACTIVATE, new IntPtr(1), IntPtr.Zero);
                callBaseWndProc = false;
			}
            break;
		  case NativeConstants.WM_ACTIVATEAPP:
			// Base handling runs first so WinForms sees the application activation change before
			// the title-bar adjustments below.
			base.WndProc(ref m);

			if (_forceActiveTitleBar && (m.WParam == IntPtr.Zero))
			{
			  //see http://stackoverflow.com/questions/13169271/async-non-blocking-invoke-of-sendmessage-post
			  PostMessageW(this.Handle, NativeConstants.WM_NCACTIVATE, System.IntPtr.Zero, System.IntPtr.Zero);
			  // Pairs with the posted message above: when that message reaches the WM_NCACTIVATE
			  // case, the positive count routes it to the first branch.
			  _ignoreNcActivate++;
			}
            // On application activation, owned forms and the owner that carry a BaseForm child
            // with ForceActiveTitleBar set get an activation posted to their own handle, if that
            // handle exists, so they repaint as active too.
            if (m.WParam == new IntPtr(1))
            {
                foreach (Form form in OwnedForms)
                {
                    BaseForm baseForm = FindFormEx(form);
                    if (baseForm != null)
                    {
                        if (baseForm.ForceActiveTitleBar && form.IsHandleCreated)
                        {
                            PostMessageW(form.Handle, NativeConstants.WM_NCACTIVATE, new IntPtr(1), IntPtr.Zero);
                        }
                    }
                }

                BaseForm ownerForm = FindFormEx(Owner);
                if (ownerForm != null)
                {
                    if (ownerForm.ForceActiveTitleBar && Owner.IsHandleCreated)
                    {
                        PostMessageW(Owner.Handle, NativeConstants.WM_NCACTIVATE, new IntPtr(1), IntPtr.Zero);
                    }
                }
            }
			// The base handler already ran at the top of this case.
			callBaseWndProc = false;
			break;
			case NativeConstants.WM_DEVICECHANGE:
			int n = m.WParam.ToInt32();
			switch (n)
			{
			case NativeConstants.DBT_DEVICEARRIVAL:
			// Offset 4 is dbcv_devicetype, which follows the four-byte size field. Only
			// logical-volume broadcasts are therefore decoded as DEV_BROADCAST_VOLUME.
			if (Marshal.ReadInt32(m.LParam, 4) == NativeConstants.DBT_DEVTYP_VOLUME)
			{
				DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));

				// Builds the drive root, for example a unit mask of 8 becomes D:\.
				var driveLetter = new string(DriveMaskToLetter(vol.dbcv_unitmask), 1) + ":\\";
				// Invoke runs the virtual handler synchronously on the form's thread with added
				// set to true, and its return value is discarded. DoEvents then pumps pending
				// messages before WndProc continues.
				this.Invoke(new VolumeChangeHandler(OnDeviceVolumeChanged), driveLetter, true);
				System.Windows.Forms.Application.DoEvents();
			}
			break;
			case NativeConstants.DBT_DEVICEREMOVECOMPLETE:
			if ((Marshal.ReadInt32(m.LParam, 4) == NativeConstants.DBT_DEVTYP_VOLUME) &&
				(Marshal.ReadInt32(m.LParam, 4) == NativeConstants.DBT_DEVTYP_VOLUME))
				{
					DEV_BROADCAST_VOLUME vol = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
				
					var driveLetter = new string(DriveMaskToLetter(vol.dbcv_unitmask), 1) + ":\\";
					// Same decoding as for arrival, but the drive is reported with added set to
					// false.
					this.Invoke(new VolumeChangeHandler(OnDeviceVolumeChanged), driveLetter, false);
					System.Windows.Forms.Application.DoEvents();
				}
			break;



			case NativeConstants.DBT_DEVICEQUERYREMOVE:
				break;

			case 0x0007: // DBT_DEVNODES_CHANGED
		   {
				// While a timer is pending, further node-change messages are ignored. A burst of
				// them therefore produces one check, two seconds after the first.
				if (_checkForNewMediaDeviceTimer != null)
				{
					break;
				}                       
				_checkForNewMediaDeviceTimer = new System.Windows.Forms.Timer { Interval = 2000 };
				_checkForNewMediaDeviceTimer.Tick += OncheckForNewMediaDeviceTimerTick;
				_checkForNewMediaDeviceTimer.Enabled = true;
		   }
			break;

			default:
				break;

			}
			break;
			default:
				break;
			}

			if (callBaseWndProc)
			{
				// Any exception thrown by the base handler is swallowed here, so message
				// processing for this form carries on.
				try
				{
					base.WndProc(ref m);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// One-shot handler: the timer is unhooked, disposed and cleared before the hook runs, so a
		/// node change during CheckForPortableMediaChanges can start a fresh timer.
		/// </summary>
		void OncheckForNewMediaDeviceTimerTick(object sender, EventArgs e)
		{
			_checkForNewMediaDeviceTimer.Tick -= OncheckForNewMediaDeviceTimerTick;
			_checkForNewMediaDeviceTimer.Dispose();
			_checkForNewMediaDeviceTimer = null;
			CheckForPortableMediaChanges();
		}

		/// <summary>
		/// Called when a USB device has been removed or inserted. Use this opportunity to check for 
		/// availability of multimedia filess to play.
		/// </summary>
		protected virtual void CheckForPortableMediaChanges()
		{
		}

		/// <summary>
		/// Maps the highest set bit of the unit mask to a letter, with bit 0 as A, by counting how
		/// often mask/2 can be halved before reaching zero. Mask 8 gives pom 4, then 2, 1, 0, so
		/// cnt is 3 and the letter is D. Mask 1 or 0 gives A, and a bit index of 26 or more gives
		/// '?'.
		/// </summary>
		static char DriveMaskToLetter(int mask)
		{
			char letter;
			const string drives = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

			int cnt = 0;
			int pom = mask / 2;
			while (pom != 0)
			{
				// while there is any bit set in the mask
				// shift it to the right
				pom = pom / 2;
				cnt++;
			}

			if (cnt < drives.Length)
				letter = drives[cnt];
			else
				letter = '?';

			return letter;
		}


		#region Register for Device Change
		/// <summary>
		/// To register, builds a DEV_BROADCAST_HANDLE filter with its size field set to the
		/// marshalled size, copies it into unmanaged memory and registers this window's handle with
		/// flags 0. The returned handle is kept for the other branch, which calls
		/// UnregisterDeviceNotification only for a non-zero handle and then resets it.
		/// </summary>
		void RegisterForDeviceChange(bool register)
        {
            if (register)
            {
                DEV_BROADCAST_HANDLE devbrh = new DEV_BROADCAST_HANDLE()
                {
				 dbch_devicetype = NativeConstants.DBT_DEVTYP_HANDLE,
                 dbch_reserved = 0, dbch_nameoffset = 0,
                 dbch_handle = IntPtr.Zero, dbch_hdevnotify = IntPtr.Zero
                };
                int size = Marshal.SizeOf(devbrh);
                devbrh.dbch_size = size;

      
                IntPtr devBrhPtr = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(devbrh, devBrhPtr, true);

                _deviceNotifyHandle = RegisterDeviceNotification(this.Handle, devBrhPtr, 0);
            }
			else
            {
                if (_deviceNotifyHandle != IntPtr.Zero)
                {
                    UnregisterDeviceNotification(_deviceNotifyHandle);
                }
                _deviceNotifyHandle = IntPtr.Zero;
            }
       
        }
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, uint Flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern uint UnregisterDeviceNotification(IntPtr hHandle);

        private IntPtr _deviceNotifyHandle = IntPtr.Zero;
#pragma warning disable CA1034
#pragma warning disable CA1815 // Override equals and operator equals on value types
        /// <summary>
        /// Managed layout of the handle-type broadcast filter. dbch_size must hold the marshalled
        /// size, as RegisterForDeviceChange sets it.
        /// </summary>
        public struct DEV_BROADCAST_HANDLE
        {
            public int dbch_size;
            public int dbch_devicetype;

            public int dbch_reserved;
            public IntPtr dbch_handle;
            public IntPtr dbch_hdevnotify;

            public Guid dbch_eventguid;
            public long dbch_nameoffset;
            public byte dbch_data;
            public byte dbch_data1;
        }



        /// <summary>
        /// Volume broadcast read from WndProc's LParam. dbcv_unitmask has one bit per drive and is
        /// decoded by DriveMaskToLetter.
        /// </summary>
        public struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
        }

#pragma warning restore CA1815 // Override equals and operator equals on value types
#pragma warning restore CA1034
		#endregion


		/// <summary>
		/// Overridable hook called on the form's thread for each volume arrival (added true) or
		/// removal (added false), with a root such as D:\. The base version does nothing, and
		/// WndProc ignores the result.
		/// </summary>
		public virtual bool OnDeviceVolumeChanged(string volume, bool added)
		{
			return false;
		}


		/// <summary>
		/// Matches OnDeviceVolumeChanged so that Control.Invoke can call it.
		/// </summary>
		delegate bool VolumeChangeHandler(string volume, bool added);
	}

    
}    
