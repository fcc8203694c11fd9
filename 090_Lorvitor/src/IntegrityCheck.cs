/*
 * Computes a 64-bit value from the executing assembly's public key token, its simple name and two
 * metadata tokens, then stores it in a shared state object. Callers outside this assembly get 0.
 * StringResources mixes this value into its decoding key, so the value must stay the same for a
 * given build. Calls lock the state object, so concurrent first calls do not compute or store the
 * value twice.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class IntegrityCheck
{
	private sealed partial class FingerprintState
	{
		private int lowPart;

		private int highPart;

		internal FingerprintState()
		{
			fg(0L);
		}
	}

	private sealed class TokenVerifier
	{
		public TokenVerifier()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeTokenHash()
		{
			// The result depends on the metadata tokens of several nested types, so adding or
			// reordering types in this assembly changes it.
			return z.fi(GetMetadataToken(typeof(TokenVerifier)), z.fk(z.fj(GetMetadataToken(typeof(ProbeTypeFive)), GetMetadataToken(typeof(ProbeTypeOne))), z.fk(GetMetadataToken(typeof(ProbeTypeThree)) ^ ~unchecked(-~-(-~~-~473566030)), ProbeTypeFive.fp())));
		}
	}

	private sealed partial class ProbeTypeOne
	{
		public ProbeTypeOne()
		{
		}
	}

	private sealed class ProbeTypeTwo
	{
		public ProbeTypeTwo()
		{
		}
	}

	private sealed class ProbeTypeThree
	{
		public ProbeTypeThree()
		{
		}
	}

	private sealed class ProbeTypeFour
	{
		public ProbeTypeFour()
		{
		}
	}

	private sealed partial class ProbeTypeFive
	{
		public ProbeTypeFive()
		{
		}
	}

	private static FingerprintState state = new FingerprintState();

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long ComputeFingerprint()
	{
		// Both the immediate calling assembly and a frame further up the stack must belong to this
		// assembly. Otherwise 0 is returned and nothing is stored.
		if (Assembly.GetCallingAssembly() != typeof(IntegrityCheck).Assembly || !IsTrustedCaller())
		{
			return 0L;
		}
		Monitor.Enter(state);
		try
		{
			long num = state.fg();
			// A stored 0 means the value has not been computed yet. If the computed result were
			// itself 0, it would be recomputed on every call.
			if (num == 0)
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				List<byte> list = new List<byte>();
				AssemblyName assemblyName;
				try
				{
					assemblyName = executingAssembly.GetName();
				}
				catch
				{
					assemblyName = new AssemblyName(executingAssembly.FullName);
				}
				byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
				// An empty token is treated like no token, so an unsigned assembly contributes
				// only its name and the two tokens.
				if (publicKeyToken != null && publicKeyToken.Length == 0)
				{
					publicKeyToken = null;
				}
				if (publicKeyToken != null)
				{
					list.AddRange(publicKeyToken);
				}
				list.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
				int num2 = GetMetadataToken(typeof(IntegrityCheck));
				int num3 = ProbeTypeOne.fl();
				// The bytes of the two 32-bit tokens are interleaved in a fixed order, and
				// changing that order changes the result.
				list.Add((byte)(num2 >> 8));
				list.Add((byte)(num3 >> 8));
				list.Add((byte)(num2 >> 16));
				list.Add((byte)(num3 >> 24));
				list.Add((byte)(num2 >> 24));
				list.Add((byte)num3);
				list.Add((byte)num2);
				list.Add((byte)(num3 >> 16));
				int count = list.Count;
				ulong num4 = 0uL;
				// Each byte is added and then mixed with a shift-add and a shift-xor over 64 bits.
				// Each byte is zeroed after use, so the list does not keep the input.
				for (int i = 0; i != count; i++)
				{
					num4 += list[i];
					num4 += num4 << 20;
					num4 ^= num4 >> 12;
					list[i] = 0;
				}
				// Final mixing rounds, then a fixed constant is XORed in before the value is
				// stored.
				num4 += num4 << 6;
				num4 ^= num4 >> 22;
				num4 += num4 << 30;
				num = (long)num4;
				num ^= 6516165109132285776L;
				state.fg(num);
			}
			return num;
		}
		finally
		{
			Monitor.Exit(state);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool IsTrustedCaller()
	{
		if (!IsCalledFromOwnAssembly())
		{
			return false;
		}
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool IsCalledFromOwnAssembly()
	{
		StackTrace stackTrace = new StackTrace();
		// Frame 3 counts from this method: frame 0 is this method, frame 1 is IsTrustedCaller,
		// frame 2 is ComputeFingerprint, and frame 3 is ComputeFingerprint's caller. All three
		// methods are marked NoInlining, so this count holds.
		StackFrame frame = stackTrace.GetFrame(3);
		MethodBase obj = ((frame == null) ? null : frame.GetMethod());
		Type type = ((obj == null) ? null : obj.DeclaringType);
		// A frame whose method is declared on RuntimeMethodHandle is rejected, and so is a missing
		// frame or method.
		if (type == typeof(RuntimeMethodHandle))
		{
			return false;
		}
		if ((object)type == null)
		{
			return false;
		}
		if (type.Assembly != typeof(IntegrityCheck).Assembly)
		{
			return false;
		}
		return true;
	}

	private static int GetMetadataToken(Type type)
	{
		return type.MetadataToken;
	}
}
