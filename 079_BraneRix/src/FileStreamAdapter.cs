/*
 * Exposes a file as a COM-visible IStreamReader by mapping each stream call onto a FileStream
 * opened for reading. Results are integer status codes: 0 for success, 1 when the FileStream
 * operation throws, and fixed negative codes for null pointers, unknown modes and unsupported
 * calls. The constructor keeps the path for Stat's timestamps and the name for Stat's name field,
 * and CloseStream releases the file.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
sealed class FileStreamAdapter : IStreamReader
{
	System.IO.FileStream stream;
	string name;
	string path;

	public FileStreamAdapter(string path, string name, System.IO.FileMode mode)
	{
		// Read sharing lets other readers open the file while this adapter holds it.
		stream = System.IO.File.Open(path, mode, System.IO.FileAccess.Read, System.IO.FileShare.Read);
		this.name = name;
		this.path = path;
	}

	public void CloseStream()
	{
		stream.Close();
	}

	public unsafe int Read(void* buffer, uint count, uint* bytesRead)
	{
		byte[] data;
		int read, result;

		if ((void*) buffer != null)
		{
			try
			{
				data = new byte[(long) count];
				// The number of bytes actually read, which can be less than count near the end of
				// the file, is what goes into *bytesRead.
				read = stream.Read(data, 0, (int) count);
				Marshal.Copy(data, 0, new System.IntPtr(buffer), (int) count);
				if ((void*) bytesRead != null)
				{
					*bytesRead = (uint) read;
				}
				result = 0;
			}
			catch (System.Exception)
			{
				result = 1;
			}
		}
		else
		{
			// A null buffer returns this code at once, without touching the stream.
			return -2147287031;
		}
		return result;
	}

	public unsafe int Write(void* buffer, uint count, uint* bytesWritten)
	{
		byte[] data;
		int result;

		if ((void*) buffer != null)
		{
			try
			{
				data = new byte[(long) count];
				Marshal.Copy(new System.IntPtr(buffer), data, 0, (int) count);
				stream.Write(data, 0, (int) count);
				if ((void*) bytesWritten != null)
				{
					*bytesWritten = count;
				}
				result = 0;
			}
			catch (System.Exception)
			{
				result = 1;
			}
		}
		else
		{
			return -2147287031;
		}
		return result;
	}

	public unsafe int Seek(long offset, uint origin, ulong* newPosition)
	{
		System.IO.SeekOrigin seekOrigin;
		long position;
		int result;

		uint mode = origin;
		// Origins 0, 1 and 2 map to Begin, Current and End. Any other value returns an error code
		// without seeking.
		switch (mode)
		{

			case 0:

				seekOrigin = System.IO.SeekOrigin.Begin;
				break;

			case 1:

				seekOrigin = System.IO.SeekOrigin.Current;
				break;

			case 2:

				seekOrigin = System.IO.SeekOrigin.End;
				break;

			default:

				return -2147287039;

		}

		try
		{
			position = stream.Seek(offset, seekOrigin);
			// The new position is stored only when a pointer is given. For example, Seek(-4, 2) on
			// a 10-byte file stores 6.
			if ((void*) newPosition != null)
			{
				*newPosition = (ulong) position;
			}
			result = 0;
		}
		catch (System.Exception)
		{
			result = 1;
		}
		return result;
	}

	public int SetSize(ulong size)
	{
		try
		{
			stream.SetLength((long) size);
			// Success requires the length to read back as requested. A mismatch and an exception
			// return two different codes.
			if ((long) size == stream.Length)
			{
				return 0;
			}
			else
			{
				return -2147467259;
			}
		}
		catch (System.Exception)
		{
			return -2147418113;
		}
	}

	public unsafe int CopyTo(IStreamReader target, ulong count, ulong* bytesRead, ulong* bytesWritten)
	{
		if ((void*) bytesRead != null)
		{
			*bytesRead = 0uL;
		}
		if ((void*) bytesWritten != null)
		{
			*bytesWritten = 0uL;
		}
		if (target != null)
		{
			// At most the bytes left after the current position are copied. With count 100 and 30
			// bytes left, 30 are read; with nothing left, it returns 0 and both counters stay
			// zero.
			long length = System.Math.Min((long) count, stream.Length - stream.Position);
			if (length > 0L)
			{
				byte[] buffer = new byte[length];
				int read = stream.Read(buffer, 0, (int) length);
				if ((void*) bytesRead != null)
				{
					*(long*) bytesRead = read;
				}
				uint written;
				int result;

				fixed (byte* data = buffer)
				{
					// The buffer is pinned only for the target's Write. *bytesWritten is set only
					// when that call returns 0, and its status is passed back unchanged.
					result = target.Write(data, (uint) read, &written);
				}
				if (result == 0 && (void*) bytesWritten != null)
				{
					*bytesWritten = written;
				}
				return result;
			}
			else
			{
				return 0;
			}
		}
		else
		{
			return -2147287031;
		}
	}

	/// <summary>
	/// Commit and Revert do nothing and report success.
	/// </summary>
	public int Commit(uint flags)
	{
		return 0;
	}

	public int Revert()
	{
		return 0;
	}

	public int LockRegion(ulong offset, ulong count, uint lockType)
	{
		return -2147287039;
	}

	public int UnlockRegion(ulong offset, ulong count, uint lockType)
	{
		return -2147287039;
	}

	public unsafe int Stat(ExtendedDescriptor* descriptor, uint flag)
	{
		int index;
		long writeTime;
		long creationTime;
		long accessTime;
		int result;

		if ((void*) descriptor != null)
		{
			if (flag == 0u || flag == 1u)
			{
				try
				{
					// The descriptor is zeroed byte by byte first, so any field not set below
					// reads as zero.
					for (index = 0; index < sizeof(ExtendedDescriptor); index++)
					{
						((byte*) descriptor)[index] = 0;
					}
					(*descriptor).NameLength = 2u;
					(*descriptor).Tag = (ulong) stream.Length;
					// Each 64-bit file time is split into its high 32 bits (vf) and low 32 bits
					// (ve).
					System.DateTime written = System.IO.File.GetLastWriteTime(path);
					writeTime = written.ToFileTime();
					(*descriptor).FirstRange.vf = (uint) (writeTime >> 32);
					(*descriptor).FirstRange.ve = (uint) (writeTime & 0xffffffff);
					System.DateTime created = System.IO.File.GetCreationTime(path);
					creationTime = created.ToFileTime();
					(*descriptor).SecondRange.vf = (uint) (creationTime >> 32);
					(*descriptor).SecondRange.ve = (uint) (creationTime & 0xffffffff);
					accessTime = System.IO.File.GetLastAccessTime(path).ToFileTime();
					(*descriptor).ThirdRange.vf = (uint) (accessTime >> 32);
					(*descriptor).ThirdRange.ve = (uint) (accessTime & 0xffffffff);
					// With flag 1 the name stays null. Otherwise it is allocated with
					// StringToCoTaskMemUni, which the receiver frees with CoTaskMemFree.
					if (flag != 1u)
					{
						(*descriptor).Name = (char*) (void*) Marshal.StringToCoTaskMemUni(name);
					}
					result = 0;
				}
				catch (System.Exception)
				{
					result = -2147418113;
				}
			}
			else
			{
				// Flags other than 0 and 1 return an error code before anything is written.
				return -2147286785;
			}
		}
		else
		{
			return -2147287031;
		}
		return result;
	}

	public unsafe int Clone(void** clone)
	{
		return -2147467263;
	}
}
