/*
 * Decodes strings by integer id from an embedded resource stream and caches them. Get returns a
 * cached string or calls Decrypt. On first use, Decrypt opens the resource, reads key material,
 * and derives a key from the static seed, AssemblyKey.ComputeKey and the KeySequence values; later
 * calls reuse the stored key. An entry's stream position comes from its id and the key. The entry
 * can redirect to another id, and its bytes are decoded with a byte stream, an optional
 * public-key-token pass and optional decompression. Once the cache reaches a fixed count, the
 * reader and key material are released.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class StringTable
{
	/// <summary>
	/// Holds decoded strings by id, and also serves as the lock object that guards the reader and
	/// the key fields.
	/// </summary>
	private static ConcurrentDictionary<int, string> cache;

	private static byte[] sharedKey;

	private static j options;

	private static int mode;

	private static ResourceReader reader;

	private static byte[] publicKeyToken;

	private static int initialSeed;

	private static short keyLength;

	private static int key;

	/// <summary>
	/// Seeds initialSeed, which Decrypt reads once during setup and then clears.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static StringTable()
	{
		int num = 682872498;
		int num2 = num + -1017533261;
		cache = new ConcurrentDictionary<int, string>();
		options |= (j)16;
		initialSeed += ~-(-~~-~-~((-879665276 ^ num) + num2));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string Get(int id)
	{
		// A cache hit returns without taking the lock.
		if (cache.TryGetValue(id, out var value))
		{
			return value;
		}
		return Decrypt(id, returnIntern: true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static string Decrypt(int id, bool returnIntern)
	{
		int num = 2021112288;
		int num2 = 250534294 + num;
		string text = null;
		// Set after a redirect, so the next pass of the loop first checks whether the target id is
		// already cached.
		bool checkCache = false;
		while (true)
		{
			if (checkCache && cache.TryGetValue(id, out text))
			{
				return text;
			}
			int currentKey;
			int position;
			byte[] tableKey;
			int length;
			int rawLength;
			int modeCheck;
			int expectedMode;
			int marker;
			byte[] data;
			byte[] tokenKey;
			// Stream positioning and header reads happen under the lock because the reader is
			// shared; decoding the copied bytes happens outside it.
			lock (cache)
			{
				if (reader == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					mode |= num ^ -16140268 ^ num2;
					StringBuilder nameBuilder = new StringBuilder();
					int pair = 535129433 - num - num2;
					nameBuilder.Append((char)(pair >> 16)).Append((char)pair);
					pair = num + 539284140 + num2;
					nameBuilder.Append((char)pair).Append((char)(pair >> 16));
					pair = 534277459 - num ^ num2;
					nameBuilder.Append((char)(pair >> 16)).Append((char)pair);
					pair = 787806615 + num - num2;
					nameBuilder.Append((char)pair).Append((char)(pair >> 16));
					pair = 534670678 - num ^ num2;
					nameBuilder.Append((char)pair).Append((char)(pair >> 16));
					pair = 539087530 + num + num2;
					nameBuilder.Append((char)pair).Append((char)(pair >> 16));
					// The resource name is assembled at run time from constant pairs, two
					// characters per int.
					Stream stream = executingAssembly.GetManifestResourceStream(nameBuilder.ToString());
					reader = new ResourceReader(stream);
					short sharedKeyLength = (short)(reader.kq() ^ (short)~-(-~~-~-~((num ^ -15608706) - num2)));
					// A non-zero length means one key block shared by all entries. Zero means each
					// entry has its own, and keyLength then gives either a fixed size or, when it
					// is -1, a size read per entry.
					if (sharedKeyLength == 0)
					{
						keyLength = (short)(reader.kq() ^ (short)~-~-(-~~-~(-250560652 - num ^ num2)));
					}
					else
					{
						sharedKey = reader.ku((int)sharedKeyLength);
					}
					publicKeyToken = GetPublicKeyToken(GetAssemblyName(executingAssembly));
					currentKey = initialSeed;
					// Cleared so the seed is consumed only once.
					initialSeed = 0;
					currentKey ^= num + 338819066 - num2;
					currentKey ^= (int)(uint)AssemblyKey.ComputeKey();
					currentKey ^= num ^ -1942270212 ^ num2;
					currentKey ^= 705752471 + num - num2;
					int step = num ^ -15652125 ^ num2;
					int mixed = currentKey;
					// Each KeySequence value is folded into mixed while step shrinks by mixed's
					// shifted value; product then reduces mixed modulo a constant before it feeds
					// offset.
					foreach (int value in new SequenceSources.KeySequence(-250534296 - num | num2) { seedArgument = currentKey })
					{
						mixed ^= value - step;
						step -= mixed + 3 >> 8;
					}
					int product = (250531323 + num ^ num2) * mixed % (-222792617 - num + num2);
					currentKey ^= (num ^ -16333496) - num2 + -~~-~-~-~(-250533987 - num ^ num2);
					int offset = (-870284504 ^ num) - num2 + product ^ (1489114838 - num ^ num2);
					currentKey ^= ~-(-~~-~-~(num + 85093156 + num2));
					currentKey += offset;
					// Stored so later calls skip setup and start from key.
					key = currentKey;
					mode = mode & (-284087544 ^ num) - num2 ^ (-2210862 - num ^ num2);
					if (((int)options & ~-(-~~-~-~((num ^ -15652221) - num2))) == 0)
					{
						mode = 250511084 + num ^ num2;
					}
				}
				else
				{
					currentKey = key;
				}
				// For one mode value, every id returns the same three-character string without
				// reading the stream.
				if (mode == -2164464 - num - num2)
				{
					char[] fixedText = new char[3];
					fixedText[0] = (char)(num + 250534222 ^ num2);
					fixedText[1] = '0';
					fixedText[2] = (char)((-15652306 ^ num) - num2);
					return new string(fixedText);
				}
				// An entry's stream offset is its id xored with the key and constants, so each id
				// maps to one fixed position.
				position = id ^ (608081336 - num ^ num2) ^ currentKey;
				position ^= (-782615818 ^ num) - num2;
				reader.br().Position = (long)position;
				if (sharedKey != null)
				{
					tableKey = sharedKey;
				}
				else
				{
					short entryKeyLength;
					if (keyLength == -1)
					{
						entryKeyLength = (short)(reader.kq() ^ -250548000 - num + num2 ^ position);
					}
					else
					{
						entryKeyLength = keyLength;
					}
					if (entryKeyLength == 0)
					{
						tableKey = null;
					}
					else
					{
						tableKey = reader.ku((int)entryKeyLength);
						for (int index = 0; index != tableKey.Length; index++)
						{
							// Per-entry key bytes are unmasked with the four bytes of key in turn,
							// low byte first; for example, index 5 uses bits 8 to 15.
							tableKey[index] ^= (byte)(key >> ((index & 3) << 3));
						}
					}
				}
				// The length word also carries the flag bits tested below; only the bits kept by
				// the mask count as the byte length.
				length = reader.kr() ^ position ^ ~-(-~-~~-(-~~((-1374778843 ^ num) - num2))) ^ currentKey;
				// A reserved length value marks a redirect: four bytes give another id, and the
				// loop restarts with that id.
				if (length == (2208424 + num | num2))
				{
					byte[] redirect = reader.ku(4);
					id = -1341946201 - num ^ num2 ^ currentKey;
					// The redirect bytes at indexes 2, 0, 3 and 1 fill bits 0, 8, 16 and 24 before
					// the final xor.
					id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
					checkCache = true;
					continue;
				}
				modeCheck = mode;
				expectedMode = (num ^ 12995824) + num2;
				marker = modeCheck - 12;
				rawLength = length;
				length &= 17901161 - num ^ num2;
				data = reader.ku(length);
				tokenKey = publicKeyToken;
			}
			bool asciiText = (rawLength & (-1058089622 ^ num) + num2) != 0;
			bool compressed = (rawLength & (2145275222 - num ^ num2)) != 0;
			bool noIntern = (rawLength & (-521218710 ^ num) + num2) != 0;
			byte seedByte = tableKey[1];
			int dataLength = data.Length;
			// The starting value of previous depends on the entry length and tableKey[1], so
			// entries of different lengths start the chain differently.
			byte previous = (byte)(dataLength + 11 ^ seedByte + 7);
			uint state = (tableKey[0] | (uint)tableKey[2] << 8) + ((uint)previous << 3);
			ushort keyStream = 0;
			// A 32-bit linear congruential state advances every second byte, and its upper 16 bits
			// feed two bytes, low byte first. Each output byte is also xored with the previous
			// encrypted byte plus 3, so decoding must run strictly forward.
			for (int index = 0; index < dataLength; index++)
			{
				if ((index & 1) == 0)
				{
					state = state * (uint)(num + 250484395 ^ num2) + (uint)(-248003283 - num + num2);
					keyStream = (ushort)(state >> 16);
				}
				byte streamByte = (byte)keyStream;
				keyStream >>= 8;
				byte encrypted = data[index];
				data[index] = (byte)(encrypted ^ seedByte ^ previous + 3 ^ streamByte);
				previous = encrypted;
			}
			// The token pass runs when exactly one of these holds: a token is present, or mode
			// differs from its expected value.
			if ((tokenKey != null) != (expectedMode != modeCheck))
			{
				for (int index = 0; index < length; index++)
				{
					byte keyByte = tokenKey[7 & index];
					// Each of the 8 token bytes, chosen by index & 7, is rotated left by 3 before
					// use; for example, 0x81 becomes 0x0C.
					keyByte = (byte)(keyByte << 3 | keyByte >> 5);
					data[index] = (byte)(data[index] ^ keyByte);
				}
			}
			byte[] plain;
			int plainLength;
			if (!compressed)
			{
				plain = data;
				plainLength = length;
			}
			else
			{
				// Compressed data starts with the output size in four bytes, ordered 2, 0, 3, 1 as
				// in a redirect, and Decompress starts reading after them.
				plainLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
				plain = new byte[plainLength];
				Decompress(data, 4, plain);
			}
			// Bytes map one-to-one to chars only when the flag is set and marker matches;
			// otherwise they are read as UTF-16.
			if (asciiText && marker == expectedMode - 12)
			{
				char[] chars = new char[plainLength];
				for (int index = 0; index < plainLength; index++)
				{
					chars[index] = (char)plain[index];
				}
				text = new string(chars);
			}
			else
			{
				text = Encoding.Unicode.GetString(plain, 0, plain.Length);
			}
			marker += (num + 250534185 ^ num2) + (marker & 3) << 5;
			// Both sides apply the same transform, one to the marker taken from mode and one to
			// the expected value. On a mismatch the decoded text is replaced by a number formatted
			// from the id and the length.
			if (marker != expectedMode - 12 + ((-15652331 ^ num) - num2 + (expectedMode - 12 & 3) << 5))
			{
				int number = id + length ^ (-2059538 - num ^ num2) ^ marker & 2209719 + num + num2;
				StringBuilder formatBuilder = new StringBuilder();
				int formatChar = (-15652306 ^ num) - num2;
				formatBuilder.Append((char)(byte)formatChar);
				text = number.ToString(formatBuilder.ToString());
			}
			// Strings flagged not to be interned, or requested without interning, are returned but
			// never cached.
			if (!noIntern & returnIntern)
			{
				text = string.Intern(text);
				cache[id] = text;
				// Reaching a fixed cache count closes the reader and drops the key material.
				if (cache.Count == (-2208334 - num ^ num2))
				{
					lock (cache)
					{
						reader.kt();
						reader = null;
						sharedKey = null;
						publicKeyToken = null;
					}
				}
			}
			return text;
		}
	}

	private static AssemblyName GetAssemblyName(Assembly assembly)
	{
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
		byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
		if (publicKeyToken != null && publicKeyToken.Length == 0)
		{
			publicKeyToken = null;
		}
		return publicKeyToken;
	}

	/// <summary>
	/// Decodes a stream in which one flag byte governs the next eight items. A set bit means a
	/// two-byte back-reference: its length is the first byte's top 6 bits plus 3, and its distance
	/// is the low 10 bits of both bytes. A clear bit means one literal byte. For example, 0x14 0x05
	/// copies 8 bytes from 5 bytes back.
	/// </summary>
	private static void Decompress(byte[] input, int inputPosition, byte[] output)
	{
		int outputPosition = 0;
		int flags = 0;
		int mask = 128;
		int outputLength = output.Length;
		while (outputPosition < outputLength)
		{
			// mask starts at 128, so the first doubling reaches 256 and reads a flag byte at once.
			if ((mask <<= 1) == 256)
			{
				mask = 1;
				flags = input[inputPosition++];
			}
			if ((flags & mask) != 0)
			{
				int count = (input[inputPosition] >> 2) + 3;
				int distance = (input[inputPosition] << 8 | input[inputPosition + 1]) & 1023;
				inputPosition += 2;
				int copyPosition = outputPosition - distance;
				// A distance reaching before the start of the output stops decoding, leaving the
				// rest of output zero.
				if (copyPosition < 0)
				{
					return;
				}
				// Copying one byte at a time lets a reference overlap its own output, which
				// repeats short runs.
				while (--count >= 0 && outputPosition < outputLength)
				{
					output[outputPosition++] = output[copyPosition++];
				}
			}
			else
			{
				output[outputPosition++] = input[inputPosition++];
			}
		}
	}

	private sealed partial class ResourceReader
	{
		private Stream stream;

		private byte[] buffer;

		public ResourceReader(Stream stream)
		{
			this.stream = stream;
			buffer = new byte[4];
		}
	}
}
