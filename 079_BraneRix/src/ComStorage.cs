/*
 * In-memory COM storage that exposes file-backed streams and nested storages registered by name.
 * Callers build the tree with OpenStream and OpenStorage; COM clients then look children up by
 * name or list them through ComObjectEnumerator, and CloseStreams closes every registered stream.
 * Lookup, enumeration, property copy, Commit and Revert succeed, while the other IStorageOpener
 * methods return a fixed negative failure code and change nothing.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
sealed unsafe class ComStorage : IStorageOpener {
	/// <summary>
	/// Its Name is a CoTaskMem copy of the constructor's name that this object owns and frees in
	/// the finalizer; the other fields keep their default values unless set elsewhere.
	/// </summary>
	ExtendedDescriptor descriptor;

	/// <summary>
	/// Maps each name to a FileStreamAdapter; ComObjectEnumerator and CloseStreams cast the values
	/// to that type, so only adapters may be stored here.
	/// </summary>
	public Hashtable streams;

	/// <summary>
	/// Maps each name to a child ComStorage; ComObjectEnumerator casts the values to ComStorage.
	/// </summary>
	public Hashtable storages;

	public ComStorage(string name) {
		this.streams = new Hashtable();
		this.storages = new Hashtable();
		this.descriptor = default(ExtendedDescriptor);
		this.descriptor.Name = (char*)((void*)Marshal.StringToCoTaskMemUni(name));
		this.descriptor.NameLength = 1u;
	}

	~ComStorage() {
		Marshal.FreeCoTaskMem(new IntPtr((void*)this.descriptor.Name));
	}

	public void CloseStreams() {
		foreach (FileStreamAdapter stream in this.streams.Values) {
			stream.CloseStream();
		}
	}

	public FileStreamAdapter OpenStream(string directory, string name) {
		FileStreamAdapter stream = new FileStreamAdapter(directory, name, FileMode.Open);
		// Hashtable.Add throws ArgumentException on a duplicate name, so each stream name can be
		// registered only once per storage.
		this.streams.Add(name, stream);
		return stream;
	}

	public ComStorage OpenStorage(string name) {
		ComStorage storage = new ComStorage(name);
		// Same rule as for streams: a second storage with the same name throws, and the nested
		// storage is returned so callers can fill it.
		this.storages.Add(name, storage);
		return storage;
	}

	public int CreateStream(string name, uint mode, uint reserved1, uint reserved2, void** stream) {
		return -2147467263;
	}

	public int OpenStreamByName(string name, void* reserved1, uint mode, uint reserved2, out IStreamReader stream) {
		stream = null;
		int result;
		// A null name returns one negative code and an unknown name returns another; on both paths
		// the out stream stays null.
		if (name != null) {
			if (this.streams.Contains(name)) {
				stream = (IStreamReader)this.streams[name];
				result = 0;
			} else {
				result = -2147287038;
			}
		} else {
			result = -2147287031;
		}
		return result;
	}

	public int Create(string name, uint mode, uint reserved1, uint reserved2, void** storage) {
		return -2147467263;
	}

	public int OpenStorageByName(string name, IStorageOpener priority, uint mode, char** exclude, uint reserved, out IStorageOpener storage) {
		storage = null;
		int result;
		// Mirrors OpenStreamByName for child storages, with the same two failure codes and a null
		// out value on failure.
		if (name != null) {
			if (this.storages.Contains(name)) {
				storage = (IStorageOpener)this.storages[name];
				result = 0;
			} else {
				result = -2147287038;
			}
		} else {
			result = -2147287031;
		}
		return result;
	}

	public int CopyTo(uint excludeCount, Guid* exclude, char** excludeNames, IStorageOpener destination) {
		return -2147467263;
	}

	public int MoveElementTo(string name, IStorageOpener destination, string newName, uint flags) {
		return -2147467263;
	}

	/// <summary>
	/// Reports success and changes nothing, as does Revert.
	/// </summary>
	public int Commit(uint flags) {
		return 0;
	}

	public int Revert() {
		return 0;
	}

	public int EnumElements(uint reserved1, void* reserved2, uint reserved3, out IUnitEnumerator enumerator) {
		// Each call returns a new enumerator that starts before the first stream.
		enumerator = new ComObjectEnumerator(this);
		return 0;
	}

	public int DestroyElement(string name) {
		return -2147467263;
	}

	public int RenameElement(string oldName, string newName) {
		return -2147467263;
	}

	public int SetElementTimes(string name, UIntPair* created, UIntPair* accessed, UIntPair* modified) {
		return -2147467263;
	}

	public int SetClass(Guid* classId) {
		return -2147467263;
	}

	public int SetStateBits(uint bits, uint mask) {
		return -2147467263;
	}

	public int CopyProperties(ExtendedDescriptor* target, uint flags) {
		int result;
		if (target != null) {
			// When flags is 1, target Name is left null; any other value gives a fresh CoTaskMem
			// copy that the caller must free, because this object frees only its own copy.
			if (flags != 1u) {
				string text = Marshal.PtrToStringUni(new IntPtr((void*)this.descriptor.Name));
				target->Name = (char*)((void*)Marshal.StringToCoTaskMemUni(text));
			} else {
				target->Name = null;
			}
			target->NameLength = this.descriptor.NameLength;
			target->Tag = this.descriptor.Tag;
			target->FirstRange = this.descriptor.FirstRange;
			target->SecondRange = this.descriptor.SecondRange;
			target->ThirdRange = this.descriptor.ThirdRange;
			target->Flags = this.descriptor.Flags;
			target->Mode = this.descriptor.Mode;
			target->Id = this.descriptor.Id;
			target->Width = this.descriptor.Width;
			target->Height = this.descriptor.Height;
			result = 0;
		} else {
			result = -2147287031;
		}
		return result;
	}
}
