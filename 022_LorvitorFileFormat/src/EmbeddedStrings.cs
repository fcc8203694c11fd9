/*
 * Maps an integer id to a string stored in encoded form in a manifest resource of the executing
 * assembly. Lookup checks a lock-guarded cache first and calls Decrypt only on a miss. On its
 * first run, Decrypt opens the resource through BlobReader, reads the key header and derives a
 * session seed from callerSeed (set by the static constructor), the IntegrityGuard key and a hash
 * loop. It then seeks to the id's entry, unmasks the bytes, decompresses them if flagged and
 * caches results that are not transient. All of this runs on shared static fields, so each step
 * depends on the ones before it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class EmbeddedStrings
{
    /// <summary>
    /// Public key token of this assembly's name, used as an extra XOR layer on decoded bytes; stays
    /// null when the name has no token or an empty one.
    /// </summary>
    static byte[] publicKeyToken;
    /// <summary>
    /// Value the constructor and Decrypt fold constants into; Decrypt compares it with fixed values
    /// to pick the marker path, the token layer and the ASCII and number branches.
    /// </summary>
    static int state;
    /// <summary>
    /// Records which kind of caller made the static constructor run: reflection, no caller, another
    /// assembly, or this assembly.
    /// </summary>
    static LoadFlags loadFlags;
    /// <summary>
    /// Used only when the resource header is 0; a value of -1 means every entry stores its own key
    /// length.
    /// </summary>
    static short fixedKeyLength;
    static BlobReader reader;
    static byte[] sharedKey;
    static int seed;
    static StringCache cache;
    /// <summary>
    /// Accumulated by the static constructor, then read once and reset to 0 by the first Decrypt.
    /// </summary>
    static int callerSeed;

    /// <summary>
    /// Folds a different constant into mix and sets a different loadFlags bit for each of the four
    /// caller cases, so the later session seed depends on who first touched this type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static EmbeddedStrings()
    {
        int keyA = -543092257, keyB = 976649317 - keyA, mix;
        cache = new StringCache(59);
        int depth = 1;
        // Skipping one frame makes GetFrame(0) the method that made the type initializer run;
        // false means no file or line info is gathered.
        StackTrace trace = new StackTrace(depth, false);
        depth--;
        StackFrame frame = trace.GetFrame(depth);
        mix = ~-(-~~-(-~-~~((keyA ^ -1577662993) + keyB))) ^ ~-~-(-~~-~(662445694 - keyA - keyB));
        MethodBase method = frame == null ? null : frame.GetMethod();
        if (frame != null) mix ^= -~~-~-(-~~-~(-1290828903 + keyA + keyB));
        Type declaring = method == null ? null : method.DeclaringType;
        if (declaring == typeof(RuntimeMethodHandle)) { mix ^= (-2060158850 ^ keyA ^ keyB) + depth; loadFlags |= LoadFlags.ReflectionCaller; }
        else if (declaring == null) { mix ^= ~-~-(-~~-~(keyA + -976686366 + keyB)); loadFlags = LoadFlags.NoCaller | loadFlags; }
        else if (declaring.Assembly != typeof(EmbeddedStrings).Assembly) { mix ^= 1365256782 - keyA ^ keyB; loadFlags = LoadFlags.ForeignCaller | loadFlags; }
        else { loadFlags = LoadFlags.OwnAssembly | loadFlags; mix ^= -~-~~-(-~~(2062809796 + keyA - keyB)) - depth; }
        callerSeed += mix;
    }

    /// <summary>
    /// The cache lookup and Decrypt run under the same lock, so the shared reader position, seed
    /// and keys are used by one thread at a time; only Decrypt adds entries to the cache.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string Lookup(int id)
    {
        string text;
        lock (cache)
        {
            text = cache.Find(id);
            if (text == null)
                text = Decrypt(id);
        }
        return text;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static string Decrypt(int id)
    {
        int keyA = -1334756061, keyB = -1568414049 ^ keyA;
        // The loop lets a redirect entry restart decoding with a new id without recursion.
        while (true)
        {
            int value;
            int sessionSeed;
            string text;
            // Runs on the first miss, and again after the resource has been released once the
            // cache filled up.
            if (reader == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                state |= 1018460579 + keyA + keyB;
                // Builds the resource name from two characters per constant: the low 16 bits and
                // the high 16 bits.
                StringBuilder builder = new StringBuilder();
                value = -480036642 - keyA ^ keyB;
                builder.Append((char)(value >> 16)).Append((char)value);
                value = (-2105096476 ^ keyA) - keyB;
                builder.Append((char)value).Append((char)(value >> 16));
                value = 1554450211 + keyA + keyB;
                builder.Append((char)value).Append((char)(value >> 16));
                value = -2105227626 ^ keyA ^ keyB;
                builder.Append((char)value).Append((char)(value >> 16));
                value = -1115324049 - keyA + keyB;
                builder.Append((char)value).Append((char)(value >> 16));
                value = (keyA ^ -2105096476) - keyB;
                builder.Append((char)value).Append((char)(value >> 16));
                value = -1016842015 - keyA ^ keyB;
                builder.Append((char)value);
                Stream resource = assembly.GetManifestResourceStream(builder.ToString());
                int depth = 2;
                StackTrace trace = new StackTrace(depth, false);
                state ^= (-1568421855 ^ keyA) - keyB | depth;
                depth -= 2;
                StackFrame frame = trace.GetFrame(depth);
                MethodBase method = frame == null ? null : frame.GetMethod();
                state ^= depth + (keyA + 1652661785 ^ keyB);
                Type declaring = method == null ? null : method.DeclaringType;
                if (frame == null) state ^= (1566654932 ^ keyA) + keyB;
                bool suspicious = declaring == typeof(RuntimeMethodHandle);
                state ^= -1016850049 - keyA - keyB;
                if (!suspicious)
                {
                    suspicious = declaring == null;
                    if (suspicious) state ^= (1566654964 ^ keyA) + keyB;
                }
                if (suspicious == (trace != null)) state = 32 ^ state;
                state ^= keyA + 1652668415 - keyB | depth + 1;
                // A nonzero header gives the byte length of one shared key for all entries; a zero
                // header is followed by the fixed per-entry key length.
                reader = new BlobReader(resource);
                short header = (short)(reader.ReadShort() ^ (short)~-~-(-~~-(-~~(keyA ^ 1568436903 ^ keyB))));
                if (header == 0) fixedKeyLength = (short)(reader.ReadShort() ^ (short)~-(-~~-~-~(keyA + 1652658547 - keyB)));
                else sharedKey = reader.ReadBytes(header);
                AssemblyName name;
                // GetName can throw, in which case the name is parsed from FullName instead.
                try { name = assembly.GetName(); }
                catch { name = new AssemblyName(assembly.FullName); }
                publicKeyToken = name.GetPublicKeyToken();
                if (publicKeyToken != null && publicKeyToken.Length == 0) publicKeyToken = null;
                sessionSeed = callerSeed;
                callerSeed = 0;
                sessionSeed ^= (keyA ^ -434556893) + keyB;
                long integrityKey = IntegrityGuard.GetIntegrityKey();
                // Only the low 32 bits of the integrity key enter the seed.
                sessionSeed ^= (int)(uint)integrityKey;
                sessionSeed ^= keyA + -2038745279 - keyB;
                sessionSeed ^= -1111032677 - keyA ^ keyB;
                int mixed = sessionSeed + ((keyA ^ 1768016230) + keyB) ^ (1825199326 - keyA ^ keyB);
                int hash = mixed * ((1568409042 ^ keyA) + keyB) % (-989108532 - keyA - keyB);
                int step = 1652661926 + keyA ^ keyB;
                IteratorStates.IntRangeIterator range = new IteratorStates.IntRangeIterator(keyA ^ 1568414049 | keyB);
                range.Count = hash;
                Enumerator<int> items = ((ListSourceBase<int>)range).GetEnumerator();
                // Each item the range enumerator yields is folded into hash; the finally block
                // calls Acknowledge even when MoveNext throws.
                try
                {
                    while (((Cursor)items).MoveNext())
                    {
                        int item = items.Current();
                        hash ^= item - step;
                        step -= 3 + hash >> 8;
                    }
                }
                finally
                {
                    if (items != null) items.Acknowledge();
                }
                sessionSeed ^= -~-~~-(-~~(806624084 - keyA + keyB));
                sessionSeed = hash + sessionSeed;
                // Stored so that later calls take the else branch and reuse the same seed without
                // reading the header again.
                seed = sessionSeed;
                state = state & (-1836849651 ^ keyA) - keyB ^ keyA + 1016856997 + keyB;
                if (((int)loadFlags & ~-~-(-~-~~-~(-1016850227 - keyA - keyB))) == 0)
                    state = 1016894171 + keyA + keyB;
            }
            else
            {
                sessionSeed = seed;
            }

            // In this state a three-character marker string is returned and the resource entry is
            // never read.
            if (state == (keyA ^ -1568490923) - keyB)
            {
                char[] marker = new char[3];
                marker[0] = (char)(-1652661825 - keyA + keyB);
                marker[1] = '0';
                marker[2] = (char)((keyA ^ -1568415433) - keyB);
                return new string(marker);
            }

            // The entry position comes only from id and the session seed through XOR, so one id
            // always maps to the same offset within a session.
            int position = id ^ (306426689 + keyA ^ keyB) ^ sessionSeed;
            position ^= 1101377545 - keyA - keyB;
            reader.BaseStream().Position = position;

            byte[] key;
            if (sharedKey != null) key = sharedKey;
            else
            {
                short keyLength;
                // The stored per-entry length is decoded with the entry's own position.
                if (fixedKeyLength == -1) keyLength = (short)(reader.ReadShort() ^ (1652665534 + keyA ^ keyB) ^ position);
                else keyLength = fixedKeyLength;
                if (keyLength == 0) key = null;
                else
                {
                    key = reader.ReadBytes(keyLength);
                    // Key byte i is XORed with byte (i & 3) of seed; for example i = 5 uses a
                    // shift of 8, the second-lowest byte.
                    for (int i = 0; i != key.Length; i++)
                        key[i] ^= (byte)(seed >> ((i & 3) << 3));
                }
            }

            int flags = reader.ReadInt() ^ position ^ ~-~-~-(-~~-~((keyA ^ -1272365550) - keyB)) ^ sessionSeed;
            // Redirect entry: the next four bytes give a new id, with byte 1 highest, byte 3 at
            // bit 16, byte 0 at bit 8 and byte 2 lowest. A cache hit is returned; otherwise the
            // loop decodes that entry.
            if (flags == (-1652661915 - keyA | keyB))
            {
                byte[] redirect = reader.ReadBytes(4);
                id = keyA ^ -1407631848 ^ keyB ^ sessionSeed;
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
                text = cache.Find(id);
                if (text != null) return text;
                continue;
            }

            // Three bits of flags are option bits, and masking them off leaves the byte count of
            // the entry's data.
            bool compressed = (flags & -494821735 + keyA - keyB) != 0;
            bool transient = (flags & (56891615 - keyA ^ keyB)) != 0;
            bool ascii = (flags & -1115791001 - keyA + keyB) != 0;
            flags &= (-1836849512 ^ keyA) - keyB;

            byte[] data = reader.ReadBytes(flags);
            int dataLength = data.Length;
            byte keyByte = key[1];
            // Addition binds tighter than XOR, so this is (11 + dataLength) ^ (7 + keyByte); for
            // example length 10 and keyByte 2 give 21 ^ 9 = 28.
            byte previous = (byte)(11 + dataLength ^ 7 + keyByte);
            uint generator = (key[0] | (uint)key[2] << 8) + ((uint)previous << 3);
            ushort mask = 0;
            for (int i = 0; i < dataLength; i++)
            {
                if ((i & 1) == 0)
                {
                    // A linear congruential step runs on every even index; its upper 16 bits feed
                    // the low mask byte at the even index and the high byte at the following odd
                    // index.
                    generator = generator * (uint)(1017064222 + keyA + keyB) + (uint)(-1014319198 - keyA - keyB);
                    mask = (ushort)(generator >> 16);
                }
                byte maskByte = (byte)mask;
                mask >>= 8;
                byte current = data[i];
                // Here previous + 3 is evaluated first; previous is then set to the encoded byte,
                // not the decoded one, so each output depends on the prior input byte.
                data[i] = (byte)(current ^ keyByte ^ previous + 3 ^ maskByte);
                previous = current;
            }

            if ((publicKeyToken != null) != (state != (1652102679 + keyA ^ keyB)))
            {
                for (int i = 0; i < flags; i++)
                {
                    // Token byte i & 7 is rotated left by 3 bits, so 0x81 becomes 0x0C; the public
                    // key token has eight bytes.
                    byte tokenByte = publicKeyToken[i & 7];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[i] = (byte)(data[i] ^ tokenByte);
                }
            }

            int check = state - 12;
            byte[] plain;
            if (!compressed) { plain = data; value = flags; }
            else
            {
                // Compressed data begins with its decoded length in shuffled byte order: byte 2
                // lowest, byte 3 at bit 8, byte 0 at bit 16 and byte 1 highest.
                value = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                plain = new byte[value];
                Decompress(data, 4, plain);
            }

            // Each byte is widened to one char only in the ASCII case with a matching check;
            // otherwise the bytes are decoded as UTF-16 little-endian.
            if (ascii && check == (keyA ^ 1565823389) + keyB)
            {
                char[] chars = new char[value];
                for (int i = 0; i < value; i++)
                    chars[i] = (char)plain[i];
                text = new string(chars);
            }
            else text = Encoding.Unicode.GetString(plain, 0, plain.Length);

            check += (1652661920 + keyA ^ keyB) + (check & 3) << 5;
            // When the adjusted check does not match, the decoded text is replaced by a number
            // formatted with a one-character format string built from a constant.
            if (check != (1565819389 ^ keyA) + keyB)
            {
                int number = id + flags ^ (keyA + 1653298337 ^ keyB) ^ check & -1652660620 - keyA + keyB;
                StringBuilder format = new StringBuilder();
                value = keyA + 1652662001 - keyB;
                format.Append((char)(byte)value);
                text = number.ToString(format.ToString());
            }

            // Transient strings are decoded again on every Lookup; all others are interned and
            // cached.
            if (!transient)
            {
                text = string.Intern(text);
                cache.Insert(id, text);
                // At 59 cached entries the resource stream, shared key and token are released; a
                // later miss reopens the resource because reader is null.
                if (cache.Count() == 59)
                {
                    reader.Close();
                    reader = null;
                    sharedKey = null;
                    publicKeyToken = null;
                }
            }
            return text;
        }
    }

    /// <summary>
    /// Each flag byte controls the next eight items, read from its lowest bit up: flagMask starts
    /// at 128, so the first shift reaches 256 and loads a flag byte.
    /// </summary>
    static void Decompress(byte[] data, int offset, byte[] outBuf)
    {
        int written = 0, flagBits = 0, flagMask = 128, length = outBuf.Length;
        while (written < length)
        {
            if ((flagMask = flagMask << 1) == 256) { flagMask = 1; flagBits = data[offset++]; }
            if ((flagBits & flagMask) != 0)
            {
                // The two bytes 0x08 0x05 give count (8 >> 2) + 3 = 5 and distance 0x0805 & 1023 =
                // 5, so lengths range from 3 to 66 and distances from 0 to 1023.
                int count = (data[offset] >> 2) + 3, distance = (data[offset] << 8 | data[offset + 1]) & 1023;
                offset += 2;
                int from = written - distance;
                // A reference before the start of the output ends decoding, and the remaining
                // output bytes stay zero.
                if (from < 0) return;
                // Copying one byte at a time lets a copy overlap its own output; distance 1
                // repeats the last byte count times.
                while ((count = count - 1) >= 0 && written < length) { outBuf[written++] = outBuf[from++]; }
            }
            else outBuf[written++] = data[offset++];
        }
    }

    /// <summary>
    /// Reads little-endian values from the resource stream through a four-byte scratch buffer.
    /// </summary>
    sealed class BlobReader
    {
        Stream stream;
        byte[] buffer;

        public BlobReader(Stream stream)
        {
            this.stream = stream; buffer = new byte[4];
        }

        public Stream BaseStream()
        {
            return stream;
        }

        public short ReadShort()
        {
            Fill(2); return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt()
        {
            Fill(4); return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        void Fill(int count)
        {
            int read = 0, result = 0;
            if (count == 1) { result = stream.ReadByte(); if (result == -1) ThrowEndOfStream(); buffer[0] = (byte)result; return; }
            // Fill throws EndOfStreamException when the stream ends early, whereas ReadBytes
            // returns a shorter array instead.
            do { result = stream.Read(buffer, read, count - read); if (result == 0) ThrowEndOfStream(); read += result; }
            while (read < count);
        }

        public void Close()
        {
            // Setting stream to null first turns a second Close into a no-op.
            Stream closing = stream; stream = null; if (closing != null) { closing.Close(); }
            buffer = null;
        }

        public byte[] ReadBytes(int size)
        {
            if (size < 0)
                throw new ArgumentOutOfRangeException();
            byte[] buffer = new byte[size];
            int index = 0;
            do
            {
                int count = stream.Read(buffer, index, size);
                if (count == 0)
                    break;
                index += count;
                size -= count;
            } while (size > 0);
            if (index != buffer.Length)
            {
                byte[] dst = new byte[index];
                Buffer.BlockCopy(buffer, 0, dst, 0, index);
                buffer = dst;
            }
            return buffer;
        }
    }

    /// <summary>
    /// Hash table with linear probing; a key's home slot is key &amp; (length - 1), so the length
    /// must stay a power of two.
    /// </summary>
    internal sealed class StringCache
    {
        CacheEntry[] entries;
        int count;

        public StringCache()
        {
            entries = new CacheEntry[16];
        }

        public StringCache(int capacity)
        {
            // Picks the smallest power of two that is at least 16 and at least twice the capacity;
            // 59 becomes 128. A size that overflows falls back to 16.
            int size = 16; capacity <<= 1; for (; size < capacity && size > 0; size <<= 1) { } if (size < 0) size = 16; entries = new CacheEntry[size];
        }

        public int Count()
        {
            return count;
        }

        void Grow()
        {
            int slot, index, newLength; CacheEntry[] grown; CacheEntry[] buf = entries;
            // When doubling would overflow, the table is left as it is.
            int filled = 0, oldLength = buf.Length; newLength = oldLength * 2; if (newLength <= 0) { return; }
            grown = new CacheEntry[newLength];
            for (index = 0; index < oldLength; index++)
            {
                string str = buf[index].Value;
                if (str != null)
                {
                    int h = buf[index].Key; slot = h & newLength - 1;
                    for (; ; )
                    {
                        if (grown[slot].Value == null)
                        {
                            grown[slot].Value = str;
                            grown[slot].Key = h;
                            filled++;
                            break;
                        }
                        slot++; if (slot >= newLength) { slot = 0; }
                    }
                }
            }
            entries = grown;
            count = filled;
        }

        public string Find(int hash)
        {
            CacheEntry[] buf = entries;
            int length = buf.Length, slot = hash & length - 1;
            string str = null;
            // The probe ends at the key or at an empty slot; Insert keeps at most half the slots
            // used, so an empty slot always exists.
            for (; ; )
            {
                if (buf[slot].Key == hash) { str = buf[slot].Value; break; }
                if (buf[slot].Value == null) { break; }
                slot++; if (slot >= length) { slot = 0; }
            }
            return str;
        }

        public void Insert(int hash, string str)
        {
            int slot;
            CacheEntry[] buf = entries;
            int length = buf.Length;
            bool isEmpty;
            int limit = length >> 1;
            slot = hash & length - 1;
            for (; ; )
            {
                int h = buf[slot].Key;
                isEmpty = buf[slot].Value == null;
                // An existing key gets its value replaced without changing count; a new key fills
                // the first empty slot, and the table grows once count passes half the length, for
                // example at the 65th entry of 128 slots.
                if (h == hash || isEmpty)
                {
                    buf[slot].Value = str;
                    if (isEmpty)
                    {
                        buf[slot].Key = hash;
                        count++;
                        if (count > limit) { Grow(); }
                    }
                    return;
                }
                slot++; if (slot >= length) { slot = 0; }
            }
        }

        internal struct CacheEntry
        {
            public int Key;
            public string Value;
        }
    }
}
