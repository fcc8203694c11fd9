/*
 * Returns text by integer id from an encoded manifest resource, decoding each entry on first use
 * and caching the result. The first lookup opens the resource, reads its key header and derives a
 * key from a seed and the IntegrityCheck fingerprint; later lookups reuse that key. Each entry's
 * stream position comes from its id and the key. The entry header gives either a length with flag
 * bits or a redirect to another id. The payload is then unmasked, optionally XORed with the public
 * key token, optionally decompressed and turned into a string. Once the cache reaches a set size,
 * the reader and key material are dropped.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class StringResources
{
	/// <summary>
	/// Only Initialized is set, by the static constructor. Decode tests a bit of flags while
	/// deriving the key and overwrites integrityState when that bit is clear.
	/// </summary>
	[Flags]
	private enum ResourceFlags
	{
		None = 0,
		Initialized = 16
	}

	private sealed partial class ResourceReader
	{
		private Stream stream;

		private byte[] buffer;

		public ResourceReader(Stream source)
		{
			stream = source;
			buffer = new byte[4];
		}
	}

	/// <summary>
	/// Maps ids to text. The same object is used as the lock around the reader, the key fields and
	/// the shared stream position.
	/// </summary>
	private static ConcurrentDictionary<int, string> cache;

	private static byte[] sharedKey;

	private static ResourceFlags flags;

	/// <summary>
	/// Computed while deriving the key. One particular value makes every lookup return a fixed
	/// three-character string instead of decoding.
	/// </summary>
	private static int integrityState;

	private static ResourceReader reader;

	private static byte[] publicKeyToken;

	private static int seed;

	private static short keyLength;

	private static int derivedKey;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringResources()
	{
		int baseValue = -2137137096;
		int offset = baseValue + -1666773206;
		cache = new ConcurrentDictionary<int, string>();
		flags |= ResourceFlags.Initialized;
		seed += -~-~~-~-~-~(-2051343353 - baseValue - offset);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string GetString(int id)
	{
		string value;
		// Cache hits skip the lock and the stream entirely.
		if (cache.TryGetValue(id, out value))
		{
			return value;
		}
		return Decode(id, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string Decode(int id, bool cacheResult)
	{
		int maskA = -1918254823;
		int maskB = -845413542 + maskA;
		string result;
		int key;
		byte[] keyBytes = null;
		byte[] payload = null;
		byte[] tokenBytes = null;
		int length = 0;
		int flagBits = 0;
		int currentState = 0;
		int expectedState = 0;
		int stateCheck = 0;
		// Repeats only when an entry redirects to another id. Each pass holds the cache lock while
		// reading, because all lookups share one stream position.
		while (true)
		{
			bool redirected = false;
			lock (cache)
			{
				// The reader is null on the first lookup, and again after it is dropped at the end
				// of Decode.
				if (reader == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					Assembly callingAssembly = Assembly.GetCallingAssembly();
					integrityState |= (maskA ^ -688416788) - maskB;
					// The resource name is assembled two characters at a time from computed
					// integers.
					StringBuilder resourceName = new StringBuilder();
					int part = 1382816939 - maskA + maskB;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = (maskA ^ -152296086) - maskB;
					resourceName.Append((char)part).Append((char)(part >> 16));
					part = 924293752 + maskA + maskB;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					part = 149923216 - maskA - maskB;
					resourceName.Append((char)part).Append((char)(part >> 16));
					part = -308796581 + maskA ^ maskB;
					resourceName.Append((char)part).Append((char)(part >> 16));
					part = (maskA ^ -153016990) - maskB;
					resourceName.Append((char)part).Append((char)(part >> 16));
					part = maskA + -308599971 ^ maskB;
					resourceName.Append((char)(part >> 16)).Append((char)part);
					Stream resourceStream = executingAssembly.GetManifestResourceStream(resourceName.ToString());
					reader = new ResourceReader(resourceStream);
					// The first header value selects the key mode. A non-zero value is the length
					// of one key block shared by all entries. Zero means the next value is a fixed
					// per-entry key length, where -1 means each entry stores its own length.
					short sharedKeyLength = (short)(reader.pq() ^ (short)~-~-(-~~-(-~~(-386986896 - maskA - maskB))));
					if (sharedKeyLength == 0)
					{
						keyLength = (short)(reader.pq() ^ (short)~-~-(-~~-(-~~(maskA + 386939400 + maskB))));
					}
					else
					{
						sharedKey = reader.pu((int)sharedKeyLength);
					}
					// Key material is always taken from the executing assembly, whatever the
					// caller.
					callingAssembly = executingAssembly;
					AssemblyName assemblyName = GetAssemblyName(callingAssembly);
					publicKeyToken = GetPublicKeyToken(assemblyName);
					// The seed is consumed and cleared, then mixed with constants and the low 32
					// bits of the fingerprint.
					key = seed;
					seed = 0;
					key ^= -743498994 ^ maskA ^ maskB;
					long fingerprint = IntegrityCheck.ComputeFingerprint();
					key ^= (int)(uint)fingerprint;
					key ^= 1545202166 - maskA - maskB;
					key ^= maskA + -1296167079 ^ maskB;
					int step = (maskA ^ -689175055) - maskB;
					int mixed = key;
					int limit = mixed;
					// Walks a CountingIterator whose limit is the key so far, folding each value
					// into mixed. The finally block disposes the enumerator even if iteration
					// throws.
					IEnumeratorSource<int> iterator = ((SequenceBase<int>)new Iterators.CountingIterator(386955890 + maskA + maskB) { Limit = limit }).GetEnumerator();
					try
					{
						while (((IIterationControl)iterator).__nd9c29f17118e64b877914382())
						{
							int value = iterator.__nd9c29f17118e64b877914382();
							mixed ^= value - step;
							step -= mixed + 3 >> 8;
						}
					}
					finally
					{
						if (iterator != null)
						{
							iterator.__n95d0f7c826ac845bf62cb1ec();
						}
					}
					// The mixed value goes through a multiply and a modulus and becomes an offset
					// that is added to the key.
					int remainder = (-386952713 - maskA ^ maskB) * mixed % (414697569 + maskA + maskB);
					key ^= -386240834 - maskA - maskB + ~-(-~~-~-(-~~(maskA + 386955584 + maskB)));
					int offset = 367013086 - maskA - maskB + remainder ^ (-1363195174 + maskA ^ maskB);
					key ^= ~-~-(-~-~~-~(1970885779 ^ maskA ^ maskB));
					key = offset + key;
					derivedKey = key;
					integrityState = integrityState & 655391206 + maskA + maskB ^ -386949104 - maskA - maskB;
					if (((int)flags & -~-~~-~-(-~~(maskA + 386955876 + maskB))) == 0)
					{
						integrityState = -689131824 ^ maskA ^ maskB;
					}
				}
				else
				{
					key = derivedKey;
				}
				if (integrityState == -845369580 + maskA - maskB)
				{
					char[] fallback = new char[3];
					fallback[0] = (char)(-386955964 - maskA ^ maskB);
					fallback[1] = '0';
					fallback[2] = (char)(386955980 + maskA + maskB);
					return new string(fallback);
				}
				// The entry position is the id XORed with the derived key and constants, so the
				// same id lands elsewhere whenever the key changes.
				int position = id ^ (-1393201610 ^ maskA) - maskB ^ key;
				position ^= 1412099142 - maskA + maskB;
				reader.ec().Position = (long)position;
				if (sharedKey != null)
				{
					keyBytes = sharedKey;
				}
				else
				{
					short entryKeyLength;
					if (keyLength == -1)
					{
						entryKeyLength = (short)(reader.pq() ^ (689150608 ^ maskA ^ maskB) ^ position);
					}
					else
					{
						entryKeyLength = keyLength;
					}
					if (entryKeyLength == 0)
					{
						keyBytes = null;
					}
					else
					{
						keyBytes = reader.pu((int)entryKeyLength);
						for (int i = 0; i != keyBytes.Length; i = 1 + i)
						{
							// Each per-entry key byte is XORed with one byte of derivedKey,
							// starting with the lowest byte and cycling every four. For example,
							// byte 5 uses a shift of 8.
							keyBytes[i] ^= (byte)(derivedKey >> ((i & 3) << 3));
						}
					}
				}
				// The length word is unmasked with the position and the key. One reserved value
				// marks a redirect. Otherwise the high bits carry flags and the masked low bits
				// give the payload length.
				length = reader.pr() ^ position ^ -~-~~-~-(-~~(-360074542 - maskA + maskB)) ^ key;
				if (length == (689175188 ^ maskA ^ maskB))
				{
					// The redirect target is stored as four bytes in a shuffled order. The loop
					// then checks the cache for the new id and, on a miss, reads that id's entry.
					byte[] target = reader.pu(4);
					id = 1592443976 + maskA + maskB ^ key;
					id = (target[2] | target[3] << 16 | target[0] << 8 | target[1] << 24) ^ -id;
					redirected = true;
				}
				else
				{
					// Captures the integrity state seen under the lock, so checks after the lock
					// is released can compare it with the expected value.
					currentState = integrityState;
					expectedState = -385413618 - maskA ^ maskB;
					stateCheck = currentState - 12;
					flagBits = length;
					length &= (-420739733 ^ maskA) - maskB;
					payload = reader.pu(length);
					tokenBytes = publicKeyToken;
				}
			}
			if (!redirected)
			{
				break;
			}
			if (cache.TryGetValue(id, out result))
			{
				return result;
			}
		}
		bool asciiText = (flagBits & 1460697716 + maskA + maskB) != 0;
		bool compressed = (flagBits & (1458308458 ^ maskA) - maskB) != 0;
		bool skipCache = (flagBits & 1382284454 - maskA + maskB) != 0;
		byte[] data = payload;
		// At least three key bytes (indices 0 to 2) are needed here.
		byte seedByte = keyBytes[1];
		int dataLength = data.Length;
		// The unmasking is a stream cipher. A 32-bit linear congruential generator produces a new
		// 16-bit word every two bytes. Even indices use its low byte and odd indices its high
		// byte. Each output byte is the key byte XOR the input byte XOR (3 + previous input byte)
		// XOR the stream byte.
		byte previous = (byte)(11 + dataLength ^ seedByte + 7);
		uint generator = (keyBytes[0] | (uint)keyBytes[2] << 8) + ((uint)previous << 3);
		ushort streamWord = 0;
		int index = 0;
		while (index < dataLength)
		{
			if ((index & 1) == 0)
			{
				generator = generator * (uint)(-688961897 ^ maskA ^ maskB) + (uint)(-384424881 - maskA - maskB);
				streamWord = (ushort)(generator >> 16);
			}
			byte streamByte = (byte)streamWord;
			streamWord >>= 8;
			byte current = data[index];
			data[index] = (byte)(seedByte ^ current ^ 3 + previous ^ streamByte);
			index++;
			previous = current;
		}
		payload = data;
		// Runs when a token is present and the two states match. Each byte is XORed with one of
		// the first eight token bytes, in turn, rotated left by 3.
		if (tokenBytes != null != !(expectedState == currentState))
		{
			for (int i = 0; i < length; i++)
			{
				byte tokenByte = tokenBytes[7 & i];
				tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
				payload[i] = (byte)(payload[i] ^ tokenByte);
			}
		}
		byte[] decoded;
		int decodedLength;
		if (!compressed)
		{
			decoded = payload;
			decodedLength = length;
		}
		else
		{
			// A compressed payload begins with a 4-byte output length in shuffled byte order, and
			// decompression starts right after it.
			decodedLength = payload[2] | payload[0] << 16 | payload[3] << 8 | payload[1] << 24;
			decoded = new byte[decodedLength];
			Decompress(payload, 4, decoded);
		}
		// ASCII entries map each byte to one char. All other entries are read as UTF-16
		// little-endian, two bytes per char.
		if (asciiText && stateCheck == expectedState - 12)
		{
			char[] chars = new char[decodedLength];
			for (int i = 0; i < decodedLength; i++)
			{
				chars[i] = (char)decoded[i];
			}
			result = new string(chars);
		}
		else
		{
			result = Encoding.Unicode.GetString(decoded, 0, decoded.Length);
		}
		// stateCheck is advanced the same way as the expected value. A mismatch replaces the text
		// with a formatted number derived from the id and the length.
		stateCheck += (-689175275 ^ maskA ^ maskB) + (stateCheck & 3) << 5;
		if (stateCheck != expectedState - 12 + (386956019 + maskA + maskB + (expectedState - 12 & 3) << 5))
		{
			int number = id + length ^ (-689811694 ^ maskA ^ maskB) ^ stateCheck & -845412249 + maskA - maskB;
			StringBuilder format = new StringBuilder();
			int formatChar = -386955964 - maskA ^ maskB;
			format.Append((char)(byte)formatChar);
			result = number.ToString(format.ToString());
		}
		// The result is interned and cached unless the entry's flag or the caller opts out.
		if (!skipCache & cacheResult)
		{
			result = string.Intern(result);
			cache[id] = result;
			// Once the cache holds a fixed number of entries, the reader and key material are
			// dropped under the lock.
			if (cache.Count == maskA + 386955999 + maskB)
			{
				lock (cache)
				{
					reader.pt();
					reader = null;
					sharedKey = null;
					publicKeyToken = null;
				}
			}
		}
		return result;
	}

	private static AssemblyName GetAssemblyName(Assembly assembly)
	{
		// Falls back to parsing FullName when GetName throws.
		try
		{
			return assembly.GetName();
		}
		catch
		{
			return new AssemblyName(assembly.FullName);
		}
	}

	private static byte[] GetPublicKeyToken(AssemblyName assemblyName)
	{
		byte[] token = assemblyName.GetPublicKeyToken();
		// An empty token becomes null, so callers need only test for null.
		if (token != null && token.Length == 0)
		{
			token = null;
		}
		return token;
	}

	/// <summary>
	/// Each control byte supplies flags for the next eight items. A clear bit copies one literal
	/// byte. A set bit reads two bytes: the top six bits plus 3 give the copy length, and the low
	/// ten bits give the distance back. For example, the bytes 0x08 0x05 copy 5 bytes starting 5
	/// back.
	/// </summary>
	private static void Decompress(byte[] input, int offset, byte[] output)
	{
		int written = 0;
		int mask = 128;
		int control = 0;
		int total = output.Length;
		while (written < total)
		{
			// mask starts at 128, so the first shift reaches 256 and a control byte is read
			// straight away.
			if ((mask = mask << 1) == 256)
			{
				mask = 1;
				control = input[offset++];
			}
			if ((control & mask) != 0)
			{
				int count = (input[offset] >> 2) + 3;
				int distance = (input[offset] << 8 | input[offset + 1]) & 1023;
				offset += 2;
				int source = written - distance;
				// A distance that reaches before the start of the output ends decoding early,
				// leaving the rest of the output zero.
				if (source < 0)
				{
					return;
				}
				// Copying one byte at a time lets a copy overlap its own output. For example,
				// distance 1 with length 4 repeats the last byte four times.
				while ((count = count - 1) >= 0 && written < total)
				{
					output[written++] = output[source++];
				}
			}
			else
			{
				output[written++] = input[offset++];
			}
		}
	}
}
