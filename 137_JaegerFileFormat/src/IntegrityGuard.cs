/*
 * Builds a 64-bit signature for the current assembly. GetAssemblySignature returns 0 unless its
 * caller belongs to this assembly, and it checks this twice: once through GetCallingAssembly and
 * once through a stack trace. The signature mixes the assembly's public key token, its simple name
 * and the metadata tokens of two types. The result is cached in a ChecksumCache under a lock, so
 * later calls return the stored value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class IntegrityGuard
{
    private static ChecksumCache _license = new ChecksumCache();

    [MethodImpl(MethodImplOptions.NoInlining)]
    /// <summary>
    /// Make sure this code is called from this very assembly only (and no other).
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2136:TransparencyAnnotationsShouldNotConflict")]
    internal static long GetAssemblySignature()
    { // check if we are called from this very assembly only.
        // Both checks must pass; NoInlining keeps this method in its own frame, so
        // GetCallingAssembly sees the real caller.
        if (Assembly.GetCallingAssembly() != typeof(IntegrityGuard).Assembly || !CheckMethod1()) return 0;

        lock (_license)
        {
            var code = _license.Code;
            // Zero means the value is not computed yet, so it is built once and reused; a mixed
            // result of exactly zero would be rebuilt on every call.
            if (code == 0)
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                List<byte> list = new List<byte>();

                AssemblyName name;
                try { name = assembly.GetName(); }
                catch { name = new AssemblyName(assembly.FullName); }

                var publicKeyToken = name.GetPublicKeyToken();
                // An empty token counts as no token, so an assembly without a public key token
                // contributes only its name and the type tokens.
                if (publicKeyToken != null && publicKeyToken.Length == 0)
                    publicKeyToken = null;

                if (publicKeyToken != null)
                    list.AddRange(publicKeyToken);

                list.AddRange(System.Text.Encoding.Unicode.GetBytes(name.Name));

                var a = Token(typeof(IntegrityGuard));
                var b = VersionProbe.GetToken();

                // Bytes of the two tokens are interleaved in a fixed order; changing that order
                // changes every signature.
                list.Add((byte)(a >> 8));
                list.Add((byte)(b >> 8));
                list.Add((byte)(a >> 16));
                list.Add((byte)(b >> 24));
                list.Add((byte)(a >> 24));
                list.Add((byte)(b >> 0));
                list.Add((byte)(a >> 0));
                list.Add((byte)(b >> 16));

                int n = list.Count;
                UInt64 r = 0;
                // Each byte is added and then mixed by a shift-add and a shift-xor step, and each
                // list entry is zeroed once used. Three final steps spread the bits before the
                // fixed constant is XORed in.
                for (int j = 0; j != n; j++)
                {
                    r += list[j];
                    r += (r << 20);
                    r ^= (r >> 12);
                    list[j] = 0;
                }
                r += (r << 6);
                r ^= (r >> 22);
                r += (r << 30);
                code = (long)r;
                code ^= -1976108798851817486L;

                _license.Code = code;
            }

            return code;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckMethod1()
    {
        if (!CheckMethod2()) return false;

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool CheckMethod2()
    {
        var trace = new StackTrace();
        // Frame 0 is this method, frame 1 is CheckMethod1 and frame 2 is GetAssemblySignature, so
        // frame 3 is whoever called GetAssemblySignature. The NoInlining attributes keep that
        // count stable.
        var frame = trace.GetFrame(3);
        var method = frame == null ? null : frame.GetMethod();
        var declared = method == null ? null : method.DeclaringType;
        // Fails for frames declared by RuntimeMethodHandle, for frames with no method or type, and
        // for callers from other assemblies.
        if (declared == typeof(System.RuntimeMethodHandle)) return false;
        if (declared == null) return false;
        if (declared.Assembly != typeof(IntegrityGuard).Assembly) return false;
        return true;
    }

    private static int Token(Type type)
    {
        return type.MetadataToken;
    }

    private sealed partial class ChecksumCache
    {
        private int code;
        private int extra;

        internal ChecksumCache()
        {
            Code = 0;
        }
    }

    private sealed class ValidationProbe
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeProbe()
        {
            // Folds the metadata tokens of several nested types, plus TokenSource.GetToken,
            // through HashMixer into one int.
            return HashMixer.Combine(
                Token(typeof(ValidationProbe)),
                HashMixer.Fold(
                    HashMixer.Mix(Token(typeof(TokenSource)), Token(typeof(VersionProbe))),
                    HashMixer.Fold(Token(typeof(TypeMarkerAlpha)) ^ -782854339, TokenSource.GetToken())));
        }
    }

    private sealed partial class VersionProbe
    {
    }

    private sealed class DummyAssemblyMarker
    {
    }

    private sealed class TypeMarkerAlpha
    {
    }

    private sealed class TypeMarkerBeta
    {
    }

    private sealed partial class TokenSource
    {
    }
}
