/*
 * Maps integer ids to strings for the rest of the program: ResolveString checks a StringCache
 * under a lock and calls DecodeString on a miss. The static constructor runs before either,
 * inspects the stack frame that triggered type initialization, sets primaryFlag to describe that
 * caller and folds a matching value into primaryOffset. Decompress expands a back-reference
 * compressed byte block, and ResourceReader reads little-endian integers and byte runs from a
 * Stream. StringCache is an int-keyed open-addressing hash table with linear probing, shared as
 * primaryLookup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static partial class StringDecoder
{
    private static byte[] primaryCallingAssemblyPublicKey;
    private static int primaryCounter;
    private static DecoderFlags primaryFlag;
    private static short primaryPosition;
    private static ResourceReader primaryDecoder;
    private static byte[] primaryMultiStrGlobalKey;
    private static int primaryMultiStrMask;
    /// <summary>
    /// ResolveString locks on this object, so it has to be assigned in the static constructor
    /// before any lookup.
    /// </summary>
    private static StringCache primaryLookup;
    /// <summary>
    /// Starts at zero and receives the caller-dependent hash at the end of the static constructor.
    /// </summary>
    private static int primaryOffset;

    [MethodImpl (MethodImplOptions.NoInlining)]
    static StringDecoder()
    {
        int hash;
        int seedA = -2337156;
        int seedB = 172135079 - seedA;

        // The capacity argument is derived from the two seeds; StringCache rounds it up to a power
        // of two.
        primaryLookup = new StringCache(seedA ^ -172332486 ^ seedB);

        int frameIndex = 1;

        StackFrame frame;
        Type callerType;
        MethodBase method;
        // Skipping one frame leaves out the constructor itself; frameIndex then drops to 0, so
        // GetFrame(0) returns the method whose access started type initialization.
        StackTrace trace = new StackTrace(frameIndex, false);
        frameIndex--;

        frame = trace.GetFrame(frameIndex);

        hash = -(1217901842 - seedA - seedB) ^ -((-414758987 + seedA) ^ seedB) - 2;

        // With no frame, method and then callerType are null, which leads to the UnknownCaller
        // branch.
        method = frame == null ? null : frame.GetMethod();

        if (frame != null)
        {
            hash ^= -((141584983 ^ seedA) - seedB);
        }

        callerType = (object)method == null ? null : method.DeclaringType;

        // Exactly one of four flags is set; a declaring type of RuntimeMethodHandle is tested
        // before the null and assembly checks, so it is flagged ReflectionCaller.
        if ((object)callerType == (object)typeof(RuntimeMethodHandle))
        {
            hash ^= (176810128 + seedA ^ seedB) + frameIndex;
            primaryFlag |= DecoderFlags.ReflectionCaller;
        }
        else if ((object)callerType == null)
        {
            hash ^= -((seedA ^ 172320099) + seedB);
            primaryFlag |= DecoderFlags.UnknownCaller;
        }
        else if ((object)callerType.Assembly != (object)typeof(StringDecoder).Assembly)
        {
            hash ^= seedA + 560986182 ^ seedB;
            primaryFlag |= DecoderFlags.ForeignCaller;
        }
        else
        {
            primaryFlag |= DecoderFlags.OwnCaller;
            hash ^= -((-172390343 ^ seedA) - seedB) - 2 - frameIndex;
        }

        // The final value depends on which branch ran and on whether a frame was found.
        primaryOffset = hash + primaryOffset;
    }

    [MethodImpl (MethodImplOptions.NoInlining)]
    internal static string ResolveString(int id)
    {
        string result;
        lock (primaryLookup)
        {
            string cached = primaryLookup.Find(id);
            if (cached != null)
            {
                result = cached;
            }
            else
            {
                result = DecodeString(id);
            }
        }

        return result;
    }

    /// <summary>
    /// Expands a compressed stream into target until target is full: each flag byte governs the
    /// next eight items, a set bit meaning a two-byte back-reference and a clear bit a literal
    /// byte.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        int mask, copyFrom;
        int flags = 0;
        // Starting at 128 makes the first shift give 256, so a flag byte is read before the first
        // item.
        mask = 128;
        int length = target.Length;
        while (written < length)
        {
            if ((mask = mask << 1) == 256)
            {
                mask = 1;
                flags = source[offset++];
            }

            if ((flags & mask) != 0)
            {
                // The top six bits of the first byte give length minus 3 (3 to 66), and its low
                // two bits with the next byte give a distance up to 1023; for example bytes 0x09,
                // 0x05 give count 5 and distance 261.
                int count = (source[offset] >> 2) + 3;
                int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                copyFrom = written - distance;
                // A distance reaching before the start of target ends decoding early, leaving the
                // rest of target as it was.
                if (copyFrom < 0)
                {
                    return;
                }

                // Copying one byte at a time lets a distance shorter than the count repeat recent
                // output; distance 1 with count 4 repeats the last byte four times.
                while ((count = count - 1) >= 0 && written < length)
                {
                    target[written++] = target[copyFrom++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }

    /// <summary>
    /// Little-endian reader over a Stream with one four-byte scratch buffer shared by ReadInt16 and
    /// ReadInt32.
    /// </summary>
    private sealed class ResourceReader
    {
        private Stream m_binaryStream;
        private byte[] m_bytes;

        public ResourceReader(Stream stream)
        {
            m_binaryStream = stream;
            m_bytes = new byte[4];
        }

        public Stream BaseStream()
        {
            return m_binaryStream;
        }

        public short ReadInt16()
        {
            FillBuffer(2);
            // Low byte first: bytes 0x34, 0x12 give 0x1234.
            return (short) (m_bytes[0] | m_bytes[1] << 8);
        }

        public int ReadInt32()
        {
            FillBuffer(4);
            return m_bytes[0] | m_bytes[1] << 8 | m_bytes[2] << 16 | m_bytes[3] << 24;
        }

        private void ThrowEOF()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked; a read of zero means end of
        /// stream and throws EndOfStreamException. count may not exceed the four-byte buffer.
        /// </summary>
        private void FillBuffer(int count)
        {
            int offset = 0;
            int read = 0;
            if (count == 1)
            {
                read = m_binaryStream.ReadByte();
                if (read == -1)
                {
                    ThrowEOF();
                }

                m_bytes[0] = (byte) read;
                return;
            }

            do
            {
                read = m_binaryStream.Read(m_bytes, offset, count - offset);
                if (read == 0)
                {
                    ThrowEOF();
                }

                offset += read;
            } while (offset < count);
        }

        public void Close()
        {
            Stream stream = m_binaryStream;
            // The field is nulled before closing, so a second Close leaves the stream alone.
            m_binaryStream = null;
            if (stream != null)
            {
                stream.Close();
            }

            m_bytes = null;
        }

        /// <summary>
        /// Unlike FillBuffer this stops quietly at end of stream and returns a shorter array; only
        /// a negative count throws.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            byte[] buffer = new byte[count];
            int total = 0;

            do
            {
                int read = m_binaryStream.Read(buffer, total, count);
                if (read == 0)
                {
                    break;
                }

                total += read;
                count -= read;
            } while (count > 0);

            if (total != buffer.Length)
            {
                byte[] trimmed = new byte[total];
                Buffer.BlockCopy(buffer, 0, trimmed, 0, total);
                buffer = trimmed;
            }

            return buffer;
        }
    }

    /// <summary>
    /// Table size is a power of two, so key &amp; (size - 1) picks the home slot; a slot is empty
    /// when its Value is null, and probing moves one slot right, wrapping at the end.
    /// </summary>
    internal sealed class StringCache
    {
        private StringCache.CacheEntry[] m_table;
        private int m_count;

        public StringCache()
        {
            m_table = new StringCache.CacheEntry[16];
        }

        public StringCache(int capacity)
        {
            int size = 16;
            // Size becomes the smallest power of two, at least 16, that reaches twice capacity:
            // capacity 20 gives 40 and size 64. If doubling overflows to a negative size, 16 is
            // used.
            capacity <<= 1;
            for (; size < capacity && size > 0; size <<= 1)
            {
            }

            if (size < 0)
            {
                size = 16;
            }

            m_table = new StringCache.CacheEntry[size];
        }

        public int Count()
        {
            return m_count;
        }

        /// <summary>
        /// Doubles the table and reinserts every entry at its new home slot with the same probing;
        /// if doubling would overflow, the table is kept unchanged.
        /// </summary>
        private void Grow()
        {
            int slot, index, newSize;
            StringCache.CacheEntry[] newTable;
            StringCache.CacheEntry[] oldTable = m_table;
            int newCount;
            int oldSize = oldTable.Length;
            newSize = oldSize * 2;
            if (newSize <= 0)
            {
                return;
            }

            newTable = new StringCache.CacheEntry[newSize];
            newCount = 0;
            for (index = 0; index < oldSize; index++)
            {
                string value = oldTable[index].Value;
                if (value != null)
                {
                    int key = oldTable[index].Key;
                    slot = key & newSize - 1;
                    for (; ; )
                    {
                        if (newTable[slot].Value == null)
                        {
                            newTable[slot].Value = value;
                            newTable[slot].Key = key;
                            newCount++;
                            break;
                        }

                        slot++;
                        if (slot >= newSize)
                        {
                            slot = 0;
                        }
                    }
                }
            }

            m_table = newTable;
            m_count = newCount;
        }

        public string Find(int key)
        {
            StringCache.CacheEntry[] table = m_table;
            int size = table.Length;
            // Probing stops at the matching key or the first empty slot, whose null Value is then
            // returned. Empty slots carry Key 0, so looking up key 0 stops on the first empty slot
            // it meets.
            int slot = key & size - 1;
            string value = null;
            while (table[slot].Key != key)
            {
                if (table[slot].Value == null)
                {
                    break;
                }

                slot++;
                if (slot >= size)
                {
                    slot = 0;
                }
            }

            value = table[slot].Value;
            return value;
        }

        /// <summary>
        /// Overwrites the value of an existing key or claims the first empty slot; only a new key
        /// raises the count, and once it passes half the size the table grows, so in a 16-slot
        /// table the ninth new key triggers Grow to 32.
        /// </summary>
        public void Store(int key, string value)
        {
            int slot;
            StringCache.CacheEntry[] table = m_table;
            int size = table.Length;
            int limit = size >> 1;
            slot = key & size - 1;
            for (; ; )
            {
                int existingKey = table[slot].Key;
                bool isEmpty = table[slot].Value == null;
                if (existingKey == key || isEmpty)
                {
                    table[slot].Value = value;
                    if (isEmpty)
                    {
                        table[slot].Key = key;
                        m_count++;
                        if (m_count > limit)
                        {
                            Grow();
                        }
                    }

                    return;
                }

                slot++;
                if (slot >= size)
                {
                    slot = 0;
                }
            }
        }

        /// <summary>
        /// A struct, so entries live inline in the array; the default entry, Key 0 and Value null,
        /// marks an empty slot.
        /// </summary>
        internal struct CacheEntry
        {
            public int Key;
            public string Value;
        }
    }
}
