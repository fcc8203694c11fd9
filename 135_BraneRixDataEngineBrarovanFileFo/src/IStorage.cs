/*
 * Declares the COM IStorage interface for Windows structured-storage files, along with a reader
 * that copies one named stream of an opened storage into a byte array. A caller builds
 * StorageStreamReader with the storage and a stream name, calls LoadStream, and then takes the
 * bytes from GetData. Until LoadStream succeeds, GetData returns an empty array. The interface
 * members must keep their declared order, because COM dispatches calls by vtable slot.
 */
using System;
using System.Runtime.InteropServices;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using System.Security;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	/// <summary>
	/// Written from its callers: the Windows structured-storage interface IStorage (ole32) that EBMLoader's
	/// StgOpenStorage hands back, in the Windows SDK's method order, beside the part's IEnumSTATSTG.
	/// </summary>
	[ComImport, Guid("0000000B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), SuppressUnmanagedCodeSecurity]
	public interface IStorage
	{
		/// <summary>
		/// Members are bound by position, so reordering, adding or removing one shifts every later
		/// slot and calls a different native method.
		/// </summary>
		IStream CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int grfMode, int reserved1, int reserved2);
		IStream OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, int grfMode, int reserved2);
		IStorage CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, int grfMode, int reserved1, int reserved2);
		IStorage OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr pstgPriority, int grfMode, IntPtr snbExclude, int reserved);
		void CopyTo(int ciidExclude, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgiidExclude, IntPtr snbExclude, IStorage pstgDest);
		void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, int grfFlags);
		void Commit(int grfCommitFlags);
		void Revert();
		IEnumSTATSTG EnumElements(int reserved1, IntPtr reserved2, int reserved3);
		void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
		void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
		void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, ref FILETIME pctime, ref FILETIME patime, ref FILETIME pmtime);
		void SetClass(ref Guid clsid);
		void SetStateBits(int grfStateBits, int grfMask);
		void Stat(out STATSTG pstatstg, int grfStatFlag);
	}

	/// <summary>
	/// Written from its callers (EBMLoader.OpenStreamReader, then GetData): reads one stream of an
	/// opened structured storage whole.
	/// </summary>
	internal sealed class StorageStreamReader
	{
		private readonly IStorage storage;
		private readonly string streamName;
		/// <summary>
		/// The buffer starts empty, so GetData before a successful LoadStream gives an empty array,
		/// not null.
		/// </summary>
		private byte[] data = new byte[0];

		/// <summary>
		/// Only stores its arguments; no COM call happens until LoadStream.
		/// </summary>
		public StorageStreamReader(IStorage storage, string streamName)
		{
			this.storage = storage;
			this.streamName = streamName;
		}

		public void LoadStream()
		{
			// The stream is opened read-only in exclusive share mode, using EBMLoader's flag
			// constants.
			IStream stream = storage.OpenStream(streamName, IntPtr.Zero, (int)(EBMLoader.STGM_READ | EBMLoader.STGM_SHARE_EXCLUSIVE), 0);
			try
			{
				STATSTG stat;
				stream.Stat(out stat, 0);
				// The buffer is sized from the stream length that Stat reports, so one Read can
				// fetch the whole stream.
				data = new byte[stat.cbSize];
				// IntPtr.Zero for the bytes-read output means the count actually read is not
				// returned.
				stream.Read(data, data.Length, IntPtr.Zero);
			}
			finally
			{
				// Releases the stream's COM reference even when Stat or Read throws. The storage
				// itself stays with the caller.
				Marshal.ReleaseComObject(stream);
			}
		}

		public byte[] GetData() { return data; }
	}
}
