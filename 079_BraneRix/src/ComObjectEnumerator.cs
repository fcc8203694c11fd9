/*
 * COM-visible enumerator over one ComStorage's children that reports the streams first and then
 * the child storages, filling one descriptor per Next call. It creates enumerators over the
 * owner's two hashtables on first use, so the order is whatever the hashtables give, and Reset
 * replaces both with fresh ones. Skip and Clone only return a fixed negative failure code.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

[ComVisible(true)]
sealed unsafe class ComObjectEnumerator : IUnitEnumerator {
	ComStorage storage;

	IEnumerator streamEnumerator;

	IEnumerator storageEnumerator;

	public ComObjectEnumerator(ComStorage owner) {
		this.streamEnumerator = null;
		this.storageEnumerator = null;
		this.storage = owner;
	}

	public int Next(uint count, ExtendedDescriptor* descriptors, uint* fetched) {
		// Only counts of zero or one are served; a larger count returns 1 at once, fetches nothing
		// and leaves *fetched untouched.
		if (count > 1u) {
			return 1;
		}
		long fetchedCount = 0L;
		if (this.streamEnumerator == null) {
			this.streamEnumerator = this.storage.streams.Values.GetEnumerator();
		}
		if (this.storageEnumerator == null) {
			this.storageEnumerator = this.storage.storages.Values.GetEnumerator();
		}
		// Each descriptor is written at descriptors[0], which a count of at most one allows;
		// storages are reached only after every stream has been reported.
		while (fetchedCount < (long)((ulong)count) && this.streamEnumerator.MoveNext()) {
			((FileStreamAdapter)this.streamEnumerator.Current).Stat(descriptors, 0u);
			fetchedCount += 1L;
		}
		while (fetchedCount < (long)((ulong)count) && this.storageEnumerator.MoveNext()) {
			((ComStorage)this.storageEnumerator.Current).CopyProperties(descriptors, 0u);
			fetchedCount += 1L;
		}
		if (fetched != null) {
			*fetched = (uint)fetchedCount;
		}
		// Returns 0 when every requested slot was filled and 1 when enumeration ran out; for
		// example, count 1 with both collections exhausted gives *fetched 0 and a result of 1,
		// while count 0 returns 0.
		return (fetchedCount == (long)((ulong)count)) ? 0 : 1;
	}

	public int Skip(uint count) {
		return -2147467263;
	}

	public int Reset() {
		// The old enumerators are disposed before new ones are taken from the current hashtable
		// contents, so children added since the last pass become visible.
		IDisposable disposableStreams = this.streamEnumerator as IDisposable;
		if (disposableStreams != null) {
			disposableStreams.Dispose();
		}
		IDisposable disposableStorages = this.storageEnumerator as IDisposable;
		if (disposableStorages != null) {
			disposableStorages.Dispose();
		}
		this.streamEnumerator = this.storage.streams.Values.GetEnumerator();
		this.storageEnumerator = this.storage.storages.Values.GetEnumerator();
		return 0;
	}

	public int Clone(void** clone) {
		return -2147467263;
	}
}
