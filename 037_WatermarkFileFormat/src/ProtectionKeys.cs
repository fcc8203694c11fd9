/*
 * Derives a 64-bit key for this assembly and caches it in enciphered form so later calls skip the
 * derivation. ComputeKey checks its caller, then, under a lock on the shared cipher instance,
 * decrypts the cached value. Zero means nothing is cached yet, so it hashes the assembly's public
 * key token, its name and the bytes of two integers, masks the result with a constant and stores
 * it with Encrypt. The two integers are the metadata token of this class and a seed from a chain
 * of nested classes that fold their own metadata tokens through MixOps, so the key changes
 * whenever those tokens change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static class ProtectionKeys
{
    /// <summary>
    /// Shared by every ComputeKey call and also used as the lock object; it keeps the cached key
    /// only in enciphered form.
    /// </summary>
    private static ProtectionKeys.XteaCipher cipher = new ProtectionKeys.XteaCipher();

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeKey()
    {
        // Returns 0 without touching the cache when the immediate caller is in another assembly or
        // the stack check rejects the caller.
        if (Assembly.GetCallingAssembly() != typeof(ProtectionKeys).Assembly || !IsTrustedCaller()) return 0;
        long key;
        List<byte> bytes;
        // The lock makes the decrypt, check and encrypt sequence one step, so only one thread at a
        // time derives and stores the key.
        Monitor.Enter(cipher);
        try
        {
            key = cipher.Decrypt();
            // Zero marks an empty cache, which the constructor arranges by encrypting 0; a derived
            // key that happens to be 0 is derived again on each call.
            if (key == 0)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                bytes = new List<byte>();
                AssemblyName name;
                try
                {
                    name = assembly.GetName();
                }
                catch
                {
                    // Parsing FullName still yields the name and token when GetName throws.
                    name = new AssemblyName(assembly.FullName);
                }
                byte[] token = name.GetPublicKeyToken();
                // An empty token is treated like a missing one, so an assembly without a token
                // adds no bytes here.
                if (token != null && token.Length == 0) token = null;
                if (token != null) bytes.AddRange(token);
                bytes.AddRange(Encoding.Unicode.GetBytes(name.Name));
                int typeToken = GetToken(typeof(ProtectionKeys)), seed = AssemblySeed.ComputeAssemblySeed();
                // The type token and seed bytes are interleaved, not appended: type token byte 1,
                // seed byte 3, type token byte 0, seed byte 0, and so on, so the hash depends on
                // this exact order.
                bytes.Add((byte)(typeToken >> 8));
                bytes.Add((byte)(seed >> 24));
                bytes.Add((byte)typeToken);
                bytes.Add((byte)seed);
                bytes.Add((byte)(typeToken >> 16));
                bytes.Add((byte)(seed >> 16));
                bytes.Add((byte)(typeToken >> 24));
                bytes.Add((byte)(seed >> 8));
                int count = bytes.Count;
                ulong hash = 0;
                // Each byte is added, then mixed by a shift-left add and a shift-right xor; for a
                // single byte 1 the hash goes 1, then 1 + (1 << 20) = 1048577, then 1048577 ^ 256
                // = 1048833. Each byte is cleared once used.
                for (int i = 0; i != count; i++)
                {
                    hash += bytes[i];
                    hash += hash << 20;
                    hash ^= hash >> 12;
                    bytes[i] = (byte)0;
                }
                // These final steps spread the influence of the last bytes over all 64 bits before
                // the masking.
                hash += hash << 6;
                hash ^= hash >> 22;
                hash += hash << 30;
                key = (long)hash;
                key ^= -860004056363189853L;
                cipher.Encrypt(key);
            }
            return key;
        }
        finally
        {
            Monitor.Exit(cipher);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsTrustedCaller()
    {
        // Kept as its own non-inlined frame because CheckCallerFrame counts frames and expects
        // exactly this one between itself and the method being checked.
        if (!CheckCallerFrame()) return false; return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckCallerFrame()
    {
        StackTrace trace = new StackTrace();
        // Frame 0 is CheckCallerFrame, 1 is IsTrustedCaller and 2 is ComputeKey, Decrypt or
        // Encrypt, so frame 3 is whatever called that method; the NoInlining attributes keep this
        // count stable.
        StackFrame frame = trace.GetFrame(3);
        MethodBase method = frame == null ? null : frame.GetMethod();
        Type declaringType = (object)method == null ? null : method.DeclaringType;
        // A frame declared by RuntimeMethodHandle, as on reflection invocation paths, is rejected,
        // as is a frame with no method or declaring type.
        if ((object)declaringType == typeof(System.RuntimeMethodHandle)) return false;
        if ((object)declaringType == null) return false;
        if (declaringType.Assembly != typeof(ProtectionKeys).Assembly) return false;
        return true;
    }

    private static int GetToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class ModuleSeedA
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedOne()
        {
            // Calls ModuleSeedB, which calls ModuleSeedC; the chain has no cycles, so each seed is
            // a fixed function of the nested types' metadata tokens.
            return unchecked(MixOps.CombineMixed(MixOps.CombineXor(ModuleSeedB.ComputeSeedTwo() ^ 527758446, GetToken(typeof(ModuleSeedC))), MixOps.CombineSub(GetToken(typeof(AssemblySeed)) ^ GetToken(typeof(TypeSeed)), -2111499026)));
        }
    }

    private sealed class ModuleSeedB
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedTwo()
        {
            return MixOps.CombineXor(GetToken(typeof(ModuleSeedA)), GetToken(typeof(ModuleSeedC)) ^ MixOps.CombineSub(GetToken(typeof(ModuleSeedB)), MixOps.CombineMixed(GetToken(typeof(TypeSeed)), ModuleSeedC.ComputeSeedThree())));
        }
    }

    private static class MixOps
    {
        internal static int CombineXor(int first, int second)
        {
            // With first 0 and second 0 this gives -2062267671.
            return first ^ (second - 2062267671);
        }

        internal static int CombineSub(int first, int second)
        {
            return unchecked((first - 1653644977) ^ (second - 712102657));
        }

        internal static int CombineMixed(int first, int second)
        {
            // For example CombineMixed(0, 0) is 0 ^ 1598666830 ^ 0 = 1598666830.
            return first ^ ((second + 1598666830) ^ (first - second));
        }
    }

    private sealed class ModuleSeedC
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedThree()
        {
            return MixOps.CombineMixed(GetToken(typeof(ModuleSeedC)), MixOps.CombineXor(GetToken(typeof(AssemblySeed)), MixOps.CombineSub(GetToken(typeof(ModuleSeedB)), MixOps.CombineMixed(GetToken(typeof(ModuleSeedA)), MixOps.CombineXor(GetToken(typeof(TypeSeedBase)), GetToken(typeof(TypeSeed)))))));
        }
    }

    private sealed class AssemblySeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeAssemblySeed()
        {
            // Start of the seed chain: AssemblySeed calls TypeSeed, which calls TypeSeedBase,
            // which calls ModuleSeedA and ModuleSeedB.
            return MixOps.CombineMixed(MixOps.CombineSub(GetToken(typeof(ModuleSeedB)), MixOps.CombineMixed(GetToken(typeof(AssemblySeed)), GetToken(typeof(TypeSeedBase)))), TypeSeed.ComputeTypeSeed());
        }
    }

    private sealed class XteaCipher
    {
        /// <summary>
        /// The two 32-bit halves of the enciphered value; Decrypt reassembles them with high as the
        /// upper half.
        /// </summary>
        private int low, high;

        internal XteaCipher()
        {
            // Stores the cipher of 0 so that Decrypt returns 0 until ComputeKey caches a key, as
            // long as Encrypt's caller checks pass.
            Encrypt(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            // Rejected callers get a fixed nonzero value instead of the cached key, and ComputeKey
            // passes such a value on unchanged.
            if (Assembly.GetCallingAssembly() != typeof(XteaCipher).Assembly) return 2918384;
            if (!IsTrustedCaller()) return 2918384;
            int[] key = new int[] { 1655546710, -2111425718, 1510853295, -565607011 };
            int v0 = low, v1 = high;
            ulong result;
            int delta = -1640531527;
            // The starting sum is delta times 32 in 32-bit wrap-around, the sum Encrypt ends with,
            // so these rounds run Encrypt backwards and restore the stored value.
            int sum = -957401312;
            for (int round = 0; round != 32; round++)
            {
                v1 -= (v0 << 4 ^ v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3];
                sum -= delta;
                v0 -= (v1 << 4 ^ v1 >> 5) + v1 ^ sum + key[sum & 3];
            }
            for (int i = 0; i != 4; i++) key[i] = 0;
            // The uint cast keeps the sign of v0 from filling the upper 32 bits.
            result = (ulong)v1 << 32; result |= (uint)v0;
            return (long)result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long value)
        {
            // Rejected callers leave the stored halves unchanged.
            if (Assembly.GetCallingAssembly() != typeof(XteaCipher).Assembly) return;
            if (!IsTrustedCaller()) return;
            int[] key = new int[] { 1655546710, -2111425718, 1510853295, -565607011 };
            int v0, v1, sum, round;
            int delta = -1640531527;
            // The low 32 bits go to v0 and the high 32 bits to v1, the layout Decrypt reverses.
            v0 = (int)value; v1 = (int)(value >> 32); sum = 0;
            for (round = 0; round != 32; round++)
            {
                v0 += (v1 << 4 ^ v1 >> 5) + v1 ^ sum + key[sum & 3];
                sum += delta;
                v1 += (v0 << 4 ^ v0 >> 5) + v0 ^ sum + key[sum >> 11 & 3];
            }
            for (int i = 0; i != 4; i++) key[i] = 0;
            low = v0; high = v1;
        }
    }

    private sealed class TypeSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeTypeSeed()
        {
            return MixOps.CombineXor(GetToken(typeof(TypeSeed)), MixOps.CombineMixed(MixOps.CombineSub(GetToken(typeof(TypeSeedBase)), GetToken(typeof(AssemblySeed))), MixOps.CombineMixed(GetToken(typeof(ModuleSeedA)) ^ 301558202, TypeSeedBase.ComputeTypeSeedBase())));
        }
    }

    private sealed class TypeSeedBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeTypeSeedBase()
        {
            return MixOps.CombineSub(MixOps.CombineSub(ModuleSeedA.ComputeSeedOne(), MixOps.CombineXor(GetToken(typeof(TypeSeedBase)), ModuleSeedB.ComputeSeedTwo())), GetToken(typeof(TypeSeed)));
        }
    }
}
