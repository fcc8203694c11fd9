/*
 * Computes a 64-bit token from this assembly's name, its public key token, and metadata tokens of
 * its own types, and keeps the result in an encrypted two-int block. ComputeIntegrityToken returns
 * 0 unless it is called from this assembly and a stack frame check passes. Its first successful
 * call hashes the identity bytes together with a seed produced by the nested Checksum classes,
 * XORs the hash with a constant and stores it. Later calls decrypt and return the stored value.
 * The nested Checksum classes call each other and combine metadata tokens through the three
 * ChecksumMixOps functions, so the seed depends on this assembly's metadata layout. The cipher's
 * constructor stores 0, which is what marks the token as not yet computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.EVRALIXFileFormat;
using Lorvitor.ScoringEngine;
using System.Reflection;
using Lorvitor.ApplicationModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;

internal static class IntegrityGuard
{
    /// <summary>
    /// Serves both as the lock object and as the store for the cached token.
    /// </summary>
    private static readonly TeaBlockCipher localLock = new TeaBlockCipher();
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeIntegrityToken()
    {
        // this method must *only* be called from within this assembly
        if (Assembly.GetCallingAssembly() != typeof(IntegrityGuard).Assembly)
        {
            return 0;
        }
        // NoInlining on this method and on the checks keeps the stack frames that
        // DeathByPrecompilation counts.
        if (!VerifyCaller())
        {
            return 0;
        }
        unchecked
        {
            lock (localLock)
            {
                long value = localLock.DecryptBlock();
                // A decrypted 0 is the value stored by the cipher's constructor and means nothing
                // has been computed yet. A token that itself comes out as 0 is therefore
                // recomputed on every call.
                if (value == 0)
                {
                    // get this assembly
                    Assembly currentAssembly = Assembly.GetExecutingAssembly();

                    List<byte> byteArray = new List<byte>();
                    AssemblyName assemblyName;
                    try
                    {
                        // this can fail since we are using reflection to access this info
                        assemblyName = currentAssembly.GetName();
                    }
                    catch
                    {
                        // create from name - but this will not get a public key token even if that exist
                        assemblyName = new AssemblyName(currentAssembly.FullName);
                    }
                    byte[] pkt = assemblyName.GetPublicKeyToken();
                    // An empty public key token is treated the same as none, so an unsigned
                    // assembly contributes only its name.
                    if (pkt != null && pkt.Length == 0)
                    {
                        pkt = null;
                    }
                    // add the assembly public key token (if any)
                    if (pkt != null) byteArray.AddRange(pkt);
                    // add the assembly short name
                    byteArray.AddRange(System.Text.Encoding.Unicode.GetBytes(assemblyName.Name));

                    int tripleValue = GetTypeToken(typeof(IntegrityGuard));
                    int startValue = ChecksumSeedB.ComputeSeedB();
                    // Interleaves the two ints byte by byte: the type token's bytes 0 to 3 go at
                    // even positions, and the seed's bytes 1, 3, 0, 2 go at odd positions.
                    byteArray.Add((byte)tripleValue);
                    byteArray.Add((byte)(startValue >> 8));
                    byteArray.Add((byte)(tripleValue >> 8));
                    byteArray.Add((byte)(startValue >> 24));
                    byteArray.Add((byte)(tripleValue >> 16));
                    byteArray.Add((byte)startValue);
                    byteArray.Add((byte)(tripleValue >> 24));
                    byteArray.Add((byte)(startValue >> 16));

                    // Despite its name, this holds the byte count that bounds the hashing loop.
                    int hash = byteArray.Count;
                    ulong composedValue = 0;
                    // Each byte is added and then mixed by a left shift of 20 and a right shift of
                    // 12 over 64 bits, with unchecked wrap-around; each consumed byte is zeroed.
                    for (int i = 0; i != hash; ++i)
                    {
                        composedValue += byteArray[i];
                        composedValue += composedValue << 20;
                        composedValue ^= composedValue >> 12;
                        // don't leave local information laying around
                        byteArray[i] = 0;
                    }
                    // avalanche
                    composedValue += composedValue << 6;
                    // The final shifts by 6, 22 and 30 spread the last bytes' influence across all
                    // 64 bits.
                    composedValue ^= composedValue >> 22;
                    composedValue += composedValue << 30;

                    value = (long)composedValue;
                    value = value ^ -23839166709696153L;
                    // save for next time
                    localLock.EncryptBlock(value);
                }
                return value;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool VerifyCaller()
    {
        if (!DeathByPrecompilation())
        {
            return false;
        }
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool DeathByPrecompilation()
    {
        StackTrace stackTrace = new StackTrace();
        // Frame 0 is this method, 1 is VerifyCaller and 2 is the guarded method, so frame 3 is the
        // code that called the guarded method.
        StackFrame stackFrame = stackTrace.GetFrame(3);
        MethodBase offender = stackFrame == null ? null : stackFrame.GetMethod();
        Type errorType = offender == null ? null : offender.DeclaringType;
        // The check fails when there is no such frame, when its method has no declaring type, when
        // the type is RuntimeMethodHandle, or when the type belongs to another assembly.
        if (errorType == typeof(RuntimeMethodHandle))
        {
            return false;
        }
        if (errorType == null)
        {
            return false;
        }
        if (errorType.Assembly != typeof(IntegrityGuard).Assembly)
        {
            return false;
        }
        return true;
    }

    private static int GetTypeToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class ChecksumSeedA
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedA()
        {
            // Uses metadata tokens only and calls no other Compute method, which makes it the end
            // of the call chain that starts in ComputeSeedB.
            return ChecksumMixOps.MixThird(GetTypeToken(typeof(ChecksumSeedA)), ChecksumMixOps.MixFirst(GetTypeToken(typeof(ChecksumSeedB)), ChecksumMixOps.MixSecond(GetTypeToken(typeof(ChecksumMixB)), ChecksumMixOps.MixThird(GetTypeToken(typeof(ChecksumMixA)), ChecksumMixOps.MixFirst(GetTypeToken(typeof(ChecksumMixC)), GetTypeToken(typeof(ChecksumSeedC)))))));
        }
    }

    private sealed class ChecksumMixA
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixA()
        {
            return ChecksumMixOps.MixThird(ChecksumMixOps.MixFirst(ChecksumMixB.ComputeMixB() ^ 527758446, GetTypeToken(typeof(ChecksumSeedA))), ChecksumMixOps.MixSecond(GetTypeToken(typeof(ChecksumSeedB)) ^ GetTypeToken(typeof(ChecksumSeedC)), 1780655769));
        }
    }

    /// <summary>
    /// An XTEA-style 32-round cipher over one 64-bit block, stored as the two ints K1 and K2;
    /// DecryptBlock exactly undoes EncryptBlock.
    /// </summary>
    private sealed class TeaBlockCipher
    {
        private static readonly int[] BlockKey = new int[] { 0, 0, 0, 0 }; // placeholder key
        private int K1;
        private int K2;
        internal TeaBlockCipher()
        {
            // Stores the encrypted form of 0; the checks inside pass because frame 3 is this
            // constructor, whose type is in this assembly.
            EncryptBlock(0);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long DecryptBlock()
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaBlockCipher).Assembly)
            {
                // Callers that fail either check get a fixed value instead of the stored block.
                return 2918384;
            }
            if (!VerifyCaller())
            {
                return 2918384;
            }
            // Works on a copy so that zeroing it afterwards leaves the shared key intact.
            int[] k = (int[])BlockKey.Clone();
            int y = K1;
            int z = K2;
            unchecked
            {
                const int delta = (int)0x9E3779B9;

                // 0xC6EF3720 is 32 times delta modulo 2^32, the sum that EncryptBlock ends with,
                // so the rounds run backwards from there.
                int sum = (int)0xC6EF3720;
                for (int i = 0; i != 32; ++i)
                {
                    z -= ((y << 4) ^ (y >> 5)) + y ^ (sum + k[(sum >> 11) & 3]);
                    sum -= delta;
                    y -= ((z << 4) ^ (z >> 5)) + z ^ (sum + k[sum & 3]);
                }
                for (int i = 0; i != 4; ++i)
                {
                    k[i] = 0;
                }

                // z becomes the high 32 bits and y the low 32 bits, the reverse of the split at
                // the start of EncryptBlock.
                ulong n64 = (ulong)z << sizeof(uint) * 8;
                n64 |= (uint)y;
                return (long)n64;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EncryptBlock(long result)
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaBlockCipher).Assembly)
            {
                return;
            }
            if (!VerifyCaller())
            {
                return;
            }
            int[] k = (int[])BlockKey.Clone();
            int y;
            int z;
            unchecked
            {
                const int delta = (int)0x9E3779B9;

                // The low half goes in y and the high half in z.
                y = (int)result;
                z = (int)(result >> 32);

                int sum = 0;
                for (int i = 0; i != 32; ++i)
                {
                    y += ((z << 4) ^ (z >> 5)) + z ^ (sum + k[sum & 3]);
                    sum += delta;
                    z += ((y << 4) ^ (y >> 5)) + y ^ (sum + k[(sum >> 11) & 3]);
                }
                for (int i = 0; i != 4; ++i)
                {
                    k[i] = 0;
                }
            }
            K1 = y;
            K2 = z;
        }
    }

    private sealed class ChecksumSeedB
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedB()
        {
            // The only seed ComputeIntegrityToken uses. It pulls in ComputeSeedC, which reaches
            // ComputeMixC, ComputeMixA, ComputeMixB and finally ComputeSeedA.
            return ChecksumMixOps.MixThird(ChecksumMixOps.MixSecond(GetTypeToken(typeof(ChecksumMixB)), ChecksumMixOps.MixThird(GetTypeToken(typeof(ChecksumSeedB)), GetTypeToken(typeof(ChecksumMixC)))), ChecksumSeedC.ComputeSeedC());
        }
    }

    private sealed class ChecksumMixB
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixB()
        {
            return ChecksumMixOps.MixFirst(GetTypeToken(typeof(ChecksumMixA)), GetTypeToken(typeof(ChecksumSeedA)) ^ ChecksumMixOps.MixSecond(GetTypeToken(typeof(ChecksumMixB)), ChecksumMixOps.MixThird(GetTypeToken(typeof(ChecksumSeedC)), ChecksumSeedA.ComputeSeedA())));
        }
    }

    private sealed class ChecksumSeedC
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedC()
        {
            return ChecksumMixOps.MixFirst(GetTypeToken(typeof(ChecksumSeedC)), ChecksumMixOps.MixThird(ChecksumMixOps.MixSecond(GetTypeToken(typeof(ChecksumMixC)), GetTypeToken(typeof(ChecksumSeedB))), ChecksumMixOps.MixThird(GetTypeToken(typeof(ChecksumMixA)) ^ 495401817, ChecksumMixC.ComputeMixC())));
        }
    }

    private sealed class ChecksumMixC
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMixC()
        {
            return ChecksumMixOps.MixSecond(ChecksumMixOps.MixSecond(ChecksumMixA.ComputeMixA(), ChecksumMixOps.MixFirst(GetTypeToken(typeof(ChecksumMixC)), ChecksumMixB.ComputeMixB())), GetTypeToken(typeof(ChecksumSeedC)));
        }
    }

    private static class ChecksumMixOps
    {
        /// <summary>
        /// All three mixes wrap instead of overflowing. Example: MixFirst(1, 0) is 1 XOR
        /// 1610399286, which is 1610399287.
        /// </summary>
        internal static int MixFirst(int left, int right)
        {
            return unchecked(left ^ (right + 1610399286));
        }
        internal static int MixSecond(int left, int right)
        {
            return unchecked((left - 213718161) ^ (right - 642952689));
        }
        internal static int MixThird(int left, int right)
        {
            return unchecked(left ^ ((right - 509195317) ^ (left - right)));
        }
    }
}
