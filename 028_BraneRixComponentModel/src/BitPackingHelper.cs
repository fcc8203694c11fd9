/*
 * Computes a 64-bit mask from this assembly's identity and keeps it, encoded, in a shared
 * InternalHelper. GetXorMask returns 0 unless its caller is in this assembly, which it checks both
 * with GetCallingAssembly and with a stack walk. On first use it hashes the public key token, the
 * assembly name, this class's metadata token and a value from HelperTypeLoader, XORs in a fixed
 * constant and stores the result. The nested finder, organizer and creator classes only combine
 * type metadata tokens through Comparer's wrapping arithmetic to produce that HelperTypeLoader
 * value, so that value is fixed for a given build.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class BitPackingHelper
{
    /// <summary>
    /// This single shared instance holds the cached mask. GetXorMask also locks on it, so only one
    /// thread at a time computes and stores the mask.
    /// </summary>
    private static InternalHelper helper = new InternalHelper();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long GetXorMask()
    {
        // Returns 0 when the immediate caller comes from another assembly or when the stack walk
        // in CheckCaller rejects the caller.
        if (Assembly.GetCallingAssembly() != typeof(BitPackingHelper).Assembly || !CheckAssembly())
        {
            return 0;
        }
        lock (helper)
        {
            long xorMask = helper.GetValue();
            // A stored 0 means no mask has been computed yet, because InternalHelper starts out
            // holding 0.
            if (xorMask == 0)
            {
                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                List<byte> bytes = new List<byte>();
                AssemblyName currentAssemblyName;
                try
                {
                    currentAssemblyName = currentAssembly.GetName();
                }
                catch
                {
                    // If GetName throws, the name is parsed from the assembly's full name instead.
                    currentAssemblyName = new AssemblyName(currentAssembly.FullName);
                }
                var publicKeyToken = currentAssemblyName.GetPublicKeyToken();
                // An empty token and a missing token both add no bytes.
                if (publicKeyToken != null && publicKeyToken.Length == 0)
                {
                    publicKeyToken = null;
                }
                if (publicKeyToken != null)
                {
                    bytes.AddRange(publicKeyToken);
                }
                // The name is added as UTF-16 bytes, two per character.
                bytes.AddRange(Encoding.Unicode.GetBytes(currentAssemblyName.Name));
                int helperType = GetTypeMetadataToken(typeof(BitPackingHelper));
                int loaderToken = HelperTypeLoader.GetHelperTypeToken();
                // The bytes of the two ints are interleaved in a fixed order. Each int is shifted
                // right by 0, 8, 16 or 24 and the low byte is kept.
                bytes.Add((byte)(helperType >> 8));
                bytes.Add((byte)(loaderToken >> 24));
                bytes.Add((byte)helperType);
                bytes.Add((byte)loaderToken);
                bytes.Add((byte)(helperType >> 16));
                bytes.Add((byte)(loaderToken >> 16));
                bytes.Add((byte)(helperType >> 24));
                bytes.Add((byte)(loaderToken >> 8));
                var count = bytes.Count;
                var hashCode = 0UL;
                for (int i = 0; i != count; i++)
                {
                    // Each byte is added, then the sum is spread with a left shift and folded with
                    // a right shift, and ulong arithmetic wraps. Starting at 0 with byte 1, the
                    // sum becomes 1, then 1 + (1 << 20) = 0x100001, then XOR 0x100 gives 0x100101.
                    hashCode += bytes[i];
                    hashCode += (hashCode << 20);
                    hashCode ^= (hashCode >> 12);
                    bytes[i] = (byte)0;
                }
                // Three closing mixing steps run after the loop, and then the result is
                // reinterpreted as a signed long.
                hashCode += (hashCode << 6);
                hashCode ^= (hashCode >> 22);
                hashCode += (hashCode << 30);
                xorMask = (long)hashCode;
                xorMask = xorMask ^ -2239797723073508694L;
                // Stored encoded, so later calls return it without hashing again.
                helper.SetValue(xorMask);
            }
            return xorMask;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckAssembly()
    {
        if (!CheckCaller())
        {
            return false;
        }
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckCaller()
    {
        StackTrace stackTrace = new StackTrace();
        // Frame 0 is this method, frame 1 is CheckAssembly and frame 2 is the entry point, so
        // frame 3 is whoever called GetXorMask, GetValue or SetValue. NoInlining keeps that frame
        // count stable.
        StackFrame owningFrame = stackTrace.GetFrame(3);
        MethodBase owningMethod = owningFrame == null ? null : owningFrame.GetMethod();
        Type owningType = owningMethod == null ? null : owningMethod.DeclaringType;

        // A RuntimeMethodHandle frame, as a reflection call leaves, is refused. So are a missing
        // frame and a type from another assembly.
        if (owningType == typeof(System.RuntimeMethodHandle))
        {
            return false;
        }
        if (owningType == null)
        {
            return false;
        }
        if (owningType.Assembly != typeof(BitPackingHelper).Assembly)
        {
            return false;
        }
        return true;
    }

    private static int GetTypeMetadataToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class ChangeHelper
    {

        public ChangeHelper()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AlterHelperMappingToken()
        {
            return unchecked(Comparer.Multiply(Comparer.Compare(HelperTypeFinder.Augment() ^ 527758446, GetTypeMetadataToken(typeof(OperationTypeFinder))), Comparer.Difference(GetTypeMetadataToken(typeof(HelperTypeLoader)) ^ GetTypeMetadataToken(typeof(OperationTypeOrganizer)), 202758173)));
        }
    }

    private sealed class HelperTypeFinder
    {

        public HelperTypeFinder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Augment()
        {
            return Comparer.Compare(GetTypeMetadataToken(typeof(ChangeHelper)), GetTypeMetadataToken(typeof(OperationTypeFinder)) ^ Comparer.Difference(GetTypeMetadataToken(typeof(HelperTypeFinder)), Comparer.Multiply(GetTypeMetadataToken(typeof(OperationTypeOrganizer)), OperationTypeFinder.Get())));
        }
    }

    /// <summary>
    /// These helpers mix two ints with XOR, addition and subtraction inside unchecked, so overflow
    /// wraps instead of throwing. None of them compares or multiplies in the usual sense.
    /// </summary>
    private static class Comparer
    {
        internal static int Compare(int x, int y)
        {
            return unchecked(x ^ (y + 1415462771));
        }

        internal static int Difference(int x, int y)
        {
            return unchecked((x - 777184805) ^ (y + 973682108));
        }

        internal static int Multiply(int x, int y)
        {
            return unchecked(x ^ ((y - 1824741615) ^ (x - y)));
        }
    }

    private sealed class OperationTypeFinder
    {

        public OperationTypeFinder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Get()
        {
            return Comparer.Multiply(GetTypeMetadataToken(typeof(OperationTypeFinder)), Comparer.Compare(GetTypeMetadataToken(typeof(HelperTypeLoader)), Comparer.Difference(GetTypeMetadataToken(typeof(HelperTypeFinder)), Comparer.Multiply(GetTypeMetadataToken(typeof(ChangeHelper)), Comparer.Compare(GetTypeMetadataToken(typeof(OperationTypeCreator)), GetTypeMetadataToken(typeof(OperationTypeOrganizer)))))));
        }
    }

    private sealed class HelperTypeLoader
    {

        public HelperTypeLoader()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHelperTypeToken()
        {
            // GetXorMask mixes in this value. It calls Pack, which calls Extract, which reaches
            // AlterHelperMappingToken, Augment and Get, and there is no cycle among them.
            return Comparer.Multiply(Comparer.Difference(GetTypeMetadataToken(typeof(HelperTypeFinder)), Comparer.Multiply(GetTypeMetadataToken(typeof(HelperTypeLoader)), GetTypeMetadataToken(typeof(OperationTypeCreator)))), OperationTypeOrganizer.Pack());
        }
    }

    private sealed class InternalHelper
    {

        /// <summary>
        /// The two halves of the stored long, kept only in encoded form.
        /// </summary>
        private int Key0;
        private int Key1;

        internal InternalHelper()
        {
            // Stores an encoded zero, so GetValue returns 0 until SetValue is called with a
            // computed mask.
            SetValue(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long GetValue()
        {
            if (Assembly.GetCallingAssembly() != typeof(InternalHelper).Assembly)
            {
                // A failed caller check returns this fixed constant instead of the stored value.
                return 0x002C8F30L;
            }
            if (!CheckAssembly())
            {
                return 0x002C8F30L;
            }

            int[] myKeys = new int[4];
            myKeys[3] = -388337378;
            myKeys[1] = -2024681047;
            myKeys[2] = -122317714;
            myKeys[0] = 503279962;

            int x = Key0;
            int y = Key1;

            int delta = -1640531527;
            // Decoding starts from the sum that encoding ends with: 32 additions of delta wrap to
            // -957401312.
            int sum = -957401312;

            for (int round = 0; round != 32; round++)
            {
                // Each round undoes one SetValue round, in reverse order, using the same four keys
                // picked by the same bits of sum.
                y -= (((x << 4) ^ (x >> 5)) + x) ^ (sum + myKeys[(sum >> 11) & 3]);
                sum -= delta;
                x -= (((y << 4) ^ (y >> 5)) + y) ^ (sum + myKeys[sum & 3]);
            }
            for (int i = 0; i != 4; i++)
            {
                myKeys[i] = 0;
            }

            // y becomes the high 32 bits and x the low 32, matching how SetValue split the value.
            ulong rv = ((ulong)y << 32);
            rv |= (uint)x;
            return (long)rv;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetValue(long value)
        {
            if (Assembly.GetCallingAssembly() != typeof(InternalHelper).Assembly)
            {
                return;
            }
            if (!CheckAssembly())
            {
                return;
            }

            int[] myKeys = new int[4];
            myKeys[1] = -2024681047;
            myKeys[0] = 503279962;
            myKeys[2] = -122317714;
            myKeys[3] = -388337378;

            int delta = -1640531527;
            // The low 32 bits go to x and the high 32 bits go to y.
            int x = (int)value;
            int y = (int)(value >> 32);
            int sum = 0;

            for (int round = 0; round != 32; round++)
            {
                x += (((y << 4) ^ (y >> 5)) + y) ^ (sum + myKeys[sum & 3]);
                sum += delta;
                y += (((x << 4) ^ (x >> 5)) + x) ^ (sum + myKeys[(sum >> 11) & 3]);
            }
            for (int i = 0; i != 4; i++)
            {
                myKeys[i] = 0;
            }
            Key0 = x;
            Key1 = y;
        }
    }

    private sealed class OperationTypeOrganizer
    {

        public OperationTypeOrganizer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Pack()
        {
            return Comparer.Compare(GetTypeMetadataToken(typeof(OperationTypeOrganizer)), Comparer.Multiply(Comparer.Difference(GetTypeMetadataToken(typeof(OperationTypeCreator)), GetTypeMetadataToken(typeof(HelperTypeLoader))), Comparer.Multiply(GetTypeMetadataToken(typeof(ChangeHelper)) ^ 787084882, OperationTypeCreator.Extract())));
        }
    }

    private sealed class OperationTypeCreator
    {

        public OperationTypeCreator()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int Extract()
        {
            return Comparer.Difference(Comparer.Difference(ChangeHelper.AlterHelperMappingToken(), Comparer.Compare(GetTypeMetadataToken(typeof(OperationTypeCreator)), HelperTypeFinder.Augment())), GetTypeMetadataToken(typeof(OperationTypeOrganizer)));
        }
    }
}
