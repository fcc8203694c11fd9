/*
 * Derives a 64-bit seed for this assembly once and keeps it encrypted in a TeaCipher. ComputeSeed
 * returns 0 unless its caller is in this assembly and passes CheckCallerFrame; it then decrypts
 * the stored value and, while that is zero, hashes the public key token, the Unicode name, the
 * metadata token of AssemblyHasher and a key built from nested type tokens, then stores the result
 * encrypted. The nested mixer classes call one another through MixOps to build that key.
 * AllowedPlugin holds an id, a name and properties, writes them to a Record and orders plugins.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class AssemblyHasher
{
    /// <summary>
    /// Its constructor encrypts 0, so the first Decrypt yields 0 and ComputeSeed knows to derive
    /// the seed; the instance is also the lock object.
    /// </summary>
    private static TeaCipher s_cipher = new TeaCipher();

    /// <summary>
    /// NoInlining keeps each method in its own stack frame, so the fixed frame index in
    /// CheckCallerFrame lands on the intended caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeSeed()
    {
        // Frame 3, counted from CheckCallerFrame through IsTrustedCaller and ComputeSeed, is the
        // method that called ComputeSeed; if either check fails, 0 is returned and nothing is
        // cached.
        if ((object)Assembly.GetCallingAssembly() != (object)typeof(AssemblyHasher).Assembly || !IsTrustedCaller())
            return 0L;

        // The lock makes decrypt, derive and encrypt run as one step, so threads racing on the
        // first call do not each store a seed.
        lock (s_cipher)
        {
            long seed = s_cipher.Decrypt();
            if (seed == 0L)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                List<byte> data = new List<byte>();

                int index, typeToken, count, mixedKey;
                AssemblyName name;

                // If GetName throws, the name is rebuilt by parsing FullName, so derivation
                // continues.
                try
                {
                    name = assembly.GetName();
                }
                catch
                {//eat up the exception
                    name = new AssemblyName(assembly.FullName);
                }

                byte[] token = name.GetPublicKeyToken();
                // An empty token is treated like no token, so an unsigned assembly contributes
                // only its name and the two mixed values.
                if (token != null && token.Length == 0)
                    token = null;
                if (token != null)
                    data.AddRange(token);
                data.AddRange(Encoding.Unicode.GetBytes(name.Name));
                typeToken = GetTypeToken(typeof(AssemblyHasher));
                mixedKey = TokenMixerD.ComputeKeyD();
                // The bytes of the type token and the mixed key are interleaved in this fixed
                // order; any change of order changes the seed.
                data.Add((byte)(typeToken >> 8));
                data.Add((byte)(mixedKey >> 24));
                data.Add((byte)typeToken);
                data.Add((byte)mixedKey);
                data.Add((byte)(typeToken >> 16));
                data.Add((byte)(mixedKey >> 16));
                data.Add((byte)(typeToken >> 24));
                data.Add((byte)(mixedKey >> 8));
                count = data.Count;
                ulong hash = 0;
                // Each byte is added, then spread with a shift-add and a shift-xor, and its list
                // entry is zeroed after use; the three final steps spread the last bytes across
                // all 64 bits, with ulong arithmetic wrapping on overflow.
                for (index = 0; index != count; ++index)
                {
                    hash += data[index];
                    hash += hash << 20;
                    hash ^= hash >> 12;
                    data[index] = (byte)0;
                }
                hash += hash << 6;
                hash ^= hash >> 22;
                hash += hash << 30;

                seed = unchecked((long)hash);

                // A result of exactly 0 after this XOR would be derived again on every call, since
                // 0 means not yet derived.
                seed ^= -3726573828400883479L;

                s_cipher.Encrypt(seed);
            }

            return seed;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsTrustedCaller()
    {
        return CheckCallerFrame();
    }

    /// <summary>
    /// Rejects frame 3 when it is missing, has no declaring type, has RuntimeMethodHandle as its
    /// declaring type, or comes from another assembly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckCallerFrame()
    {
        StackTrace trace = new StackTrace();
        StackFrame frame = trace.GetFrame(3);
        MethodBase method = frame == null ? null : frame.GetMethod();
        Type type = (object)method == null ? null : method.DeclaringType;

        if ((object)type == (object)typeof(RuntimeMethodHandle))
            return false;

        if ((object)type == null)
            return false;

        if ((object)type.Assembly != (object)typeof(AssemblyHasher).Assembly)
            return false;

        return true;
    }

    /// <summary>
    /// Metadata tokens come from the compiled assembly, so every derived key depends on this
    /// assembly's metadata table order.
    /// </summary>
    private static int GetTypeToken(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class SeedDeriverA
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeKeyA()
        {
            return unchecked(MixOps.MixThird(MixOps.MixFirst(SeedDeriverB.ComputeKeyB() ^ 527758446, GetTypeToken(typeof(TokenMixerC))), MixOps.MixSecond(GetTypeToken(typeof(TokenMixerD)) ^ GetTypeToken(typeof(TokenMixerE)), 341781324)));
        }
    }

    private sealed class SeedDeriverB
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeKeyB()
        {
            return MixOps.MixFirst(GetTypeToken(typeof(SeedDeriverA)), GetTypeToken(typeof(TokenMixerC)) ^ MixOps.MixSecond(GetTypeToken(typeof(SeedDeriverB)), MixOps.MixThird(GetTypeToken(typeof(TokenMixerE)), TokenMixerC.ComputeKeyC())));
        }
    }

    private static class MixOps
    {
        /// <summary>
        /// Since + binds tighter than ^, this is value ^ (other + 1162667624); MixSecond is (value
        /// + 1301603813) ^ (other + 1939742761), and MixThird is value ^ ((other - 187343991) ^
        /// (value - other)).
        /// </summary>
        internal static int MixFirst(int value, int other)
        {
            return unchecked(value ^ other + 1162667624);
        }

        internal static int MixSecond(int value, int other)
        {
            return unchecked(value + 1301603813 ^ other + 1939742761);
        }

        internal static int MixThird(int value, int other)
        {
            return unchecked(value ^ (other - 187343991 ^ value - other));
        }
    }

    private sealed class TokenMixerC
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeKeyC()
        {
            return MixOps.MixThird(GetTypeToken(typeof(TokenMixerC)), MixOps.MixFirst(GetTypeToken(typeof(TokenMixerD)), MixOps.MixSecond(GetTypeToken(typeof(SeedDeriverB)), MixOps.MixThird(GetTypeToken(typeof(SeedDeriverA)), MixOps.MixFirst(GetTypeToken(typeof(TokenMixerF)), GetTypeToken(typeof(TokenMixerE)))))));
        }
    }

    private sealed class TokenMixerD
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeKeyD()
        {
            return MixOps.MixThird(MixOps.MixSecond(GetTypeToken(typeof(SeedDeriverB)), MixOps.MixThird(GetTypeToken(typeof(TokenMixerD)), GetTypeToken(typeof(TokenMixerF)))), TokenMixerE.ComputeKeyE());
        }
    }

    /// <summary>
    /// Stores one 64-bit value as two 32-bit halves run through 32 rounds of the TEA round function
    /// under a fixed four-word key; Decrypt runs the rounds backwards to restore the value.
    /// </summary>
    private sealed class TeaCipher
    {
        private int m_low;
        private int m_high;

        internal TeaCipher()
        {
            // This works because frame 3 of CheckCallerFrame is this constructor, a method of a
            // type in this assembly.
            Encrypt(0L);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            // Calls from another assembly, or rejected by CheckCallerFrame, get a fixed non-zero
            // value instead of the stored one.
            if ((object)Assembly.GetCallingAssembly() != (object)typeof(TeaCipher).Assembly)
                return 2918384L;
            if (!IsTrustedCaller())
                return 2918384L;
            int[] key = new int[4];
            key[3] = 0x44444444;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[0] = 0x11111111;
            int low = m_low;
            int high = m_high;
            int sum, wipe, round;
            ulong result;
            int delta = unchecked((int)0x9E3779B9);
            // sum starts at 32 times delta modulo 2^32, the value Encrypt finishes with, and each
            // round undoes Encrypt's steps in reverse order, high before low.
            sum = unchecked((int)0xC6EF3720);

            for (round = 0; round != 32; ++round)
            {
                high -= (low << 4 ^ low >> 5) + low ^ sum + key[sum >> 11 & 3];
                sum -= delta;
                low -= (high << 4 ^ high >> 5) + high ^ sum + key[sum & 3];
            }

            for (wipe = 0; wipe != 4; ++wipe)
            {
                key[wipe] = 0;
            }

            // high fills the upper 32 bits; low is cast through uint so its sign does not spill
            // into the upper half.
            result = (ulong)high << 32;
            result |= (uint)low;

            return (long)result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long value)
        {
            // A rejected call leaves the stored halves unchanged.
            if ((object)Assembly.GetCallingAssembly() != (object)typeof(TeaCipher).Assembly)
                return;
            if (!IsTrustedCaller())
                return;

            int[] key = new int[] { 0x11111111, 0x22222222, 0x33333333, 0x44444444 };

            int low, high, sum, wipe, round;
            int delta = unchecked((int)0x9E3779B9);
            // The value is split into its low and high 32 bits, the two halves the rounds work on.
            low = (int)value;

            high = (int)(value >> 32);

            sum = 0;

            for (round = 0; round != 32; ++round)
            {
                low += (high << 4 ^ high >> 5) + high ^ sum + key[sum & 3];
                sum += delta;
                high += (low << 4 ^ low >> 5) + low ^ sum + key[sum >> 11 & 3];
            }

            for (wipe = 0; wipe != 4; ++wipe)
                key[wipe] = 0;

            m_low = low;
            m_high = high;
        }
    }

    private sealed class TokenMixerE
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeKeyE()
        {
            return MixOps.MixFirst(GetTypeToken(typeof(TokenMixerE)), MixOps.MixThird(MixOps.MixSecond(GetTypeToken(typeof(TokenMixerF)), GetTypeToken(typeof(TokenMixerD))), MixOps.MixThird(GetTypeToken(typeof(SeedDeriverA)) ^ 2002055200, TokenMixerF.ComputeKeyF())));
        }
    }

    private sealed class TokenMixerF
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeKeyF()
        {
            return MixOps.MixSecond(MixOps.MixSecond(SeedDeriverA.ComputeKeyA(), MixOps.MixFirst(GetTypeToken(typeof(TokenMixerF)), SeedDeriverB.ComputeKeyB())), GetTypeToken(typeof(TokenMixerE)));
        }
    }
}

namespace BraneRix.Licensing
{
    /// <summary>
    /// Describes a plugin by id, name and an array of PluginProperty, and can be sorted and stored
    /// through Record.
    /// </summary>
    public class AllowedPlugin : IComparable<AllowedPlugin>, Lorvitor.ComponentModel.IDbSerializable
    {
        private string m_id;
        private string m_name;
        private PluginProperty[] m_properties;

        /// <summary>
        /// The default instance has empty id and name and a zero-length property array rather than
        /// null.
        /// </summary>
        public AllowedPlugin()
            : this(string.Empty, string.Empty, new PluginProperty[0])
        {
        }

        /// <summary>
        /// The params array is stored as given, so an array passed by the caller and Properties are
        /// the same object.
        /// </summary>
        public AllowedPlugin(string id, string name, params PluginProperty[] properties)
        {
            m_id = id;
            m_name = name;
            m_properties = properties;
        }

        public string ID         {
            get { return m_id; }
        }

        public string Name {
            get { return m_name; }
        }

        public PluginProperty[] Properties         {
            get { return m_properties; }
        }

        public Lorvitor.ComponentModel.DbSchema GetSchema()
        {
            Lorvitor.ComponentModel.DbSchema schema = new Lorvitor.ComponentModel.DbSchema(StringDecoder.ResolveString(-1565764166), StringDecoder.ResolveString(-1565764182));
            schema.AddField(StringDecoder.ResolveString(-1565764193), Lorvitor.ComponentModel.FieldType.Text, true);
            schema.AddField(StringDecoder.ResolveString(-1565764206), Lorvitor.ComponentModel.FieldType.Text);
            // Registers PluginProperty as the child type that WriteTo and ReadFrom pass through
            // WriteMany and ReadMany.
            schema.HasMany<BraneRix.Licensing.PluginProperty>();
            return schema;
        }

        public void WriteTo(Lorvitor.ComponentModel.Record record)
        {
            record[StringDecoder.ResolveString(-1565764193)] = (object)ID;
            record[StringDecoder.ResolveString(-1565764206)] = (object)Name;
            record.WriteMany<BraneRix.Licensing.PluginProperty>((IEnumerable<BraneRix.Licensing.PluginProperty>)this.Properties);
        }

        public void ReadFrom(Lorvitor.ComponentModel.Record record)
        {
            // Both fields need a non-null value in the record, since ToString is called on each.
            m_id = ((object)record[StringDecoder.ResolveString(-1565764193)]).ToString();
            m_name = ((object)record[StringDecoder.ResolveString(-1565764206)]).ToString();
            m_properties = record.ReadMany<PluginProperty>();
        }

        /// <summary>
        /// Orders by ID first using string.CompareTo, which is culture-sensitive, then by property
        /// count, then element by element; with equal ids, 2 properties against 3 gives a negative
        /// result without comparing any element.
        /// </summary>
        public int CompareTo(AllowedPlugin other)
        {
            int result = ID.CompareTo(other.ID);
            if (result != 0)
                return result;
            result = this.Properties.Length.CompareTo(other.Properties.Length);

            if (result != 0)
                return result;

            int index;
            for (index = 0; index < this.Properties.Length; ++index)
            {
                result = this.Properties[index].CompareTo(other.Properties[index]);
                if (result != 0)
                    return result;
            }
            // Reaching here gives 0, either because both arrays are empty or because every element
            // compared equal.
            return result;
        }
    }
}
