/*
 * Derives a 64-bit value from the executing assembly's public key token, its simple name and two
 * metadata tokens, and gives it out only when the calling assembly and a frame further up the
 * stack both belong to this assembly. Otherwise it returns 0. ComputeKey takes a lock on the
 * shared keyCache object and runs the hash only when keyCache.bx() yields 0, then passes the
 * result to keyCache.bx(value). TokenMixer and the marker classes supply metadata tokens as
 * further inputs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static partial class AssemblyKey
{
	private sealed partial class KeyCache
	{
		private int lowPart;

		private int highPart;

		internal KeyCache()
		{
			bx(0L);
		}
	}

	private sealed class TokenMixer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int Combine()
		{
			// The result depends only on the metadata tokens of TokenMixer, MarkerFive, MarkerOne
			// and MarkerThree, combined through p.ca, p.cb and p.cc with one fixed xor, so it is
			// the same on every call.
			return p.ca(GetMetadataToken(typeof(TokenMixer)), p.cc(p.cb(GetMetadataToken(typeof(MarkerFive)), GetMetadataToken(typeof(MarkerOne))), p.cc(GetMetadataToken(typeof(MarkerThree)) ^ 764280738, MarkerFive.ch())));
		}
	}

	private sealed partial class MarkerOne
	{
	}

	private sealed class MarkerTwo
	{
	}

	private sealed class MarkerThree
	{
	}

	private sealed class MarkerFour
	{
	}

	private sealed partial class MarkerFive
	{
	}

	/// <summary>
	/// Created during type initialization, so every ComputeKey call locks the same instance.
	/// </summary>
	private static KeyCache keyCache = new KeyCache();

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long ComputeKey()
	{
		// Two gates apply: the immediate caller's assembly must be this one, and IsTrustedCaller
		// inspects the stack. If either fails the method returns 0, the same value the cache check
		// below treats as not yet computed.
		if ((object)Assembly.GetCallingAssembly() != (object)typeof(AssemblyKey).Assembly || !IsTrustedCaller())
		{
			return 0L;
		}
		ulong num = 0uL;
		List<byte> list = new List<byte>();
		KeyCache obj;
		long num2;
		// The lock keeps the check-then-compute sequence from running twice when several threads
		// call in together.
		Monitor.Enter(obj = keyCache);
		try
		{
			num2 = keyCache.bx();
			if (num2 == 0L)
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
				list = new List<byte>();
				AssemblyName name;
				try
				{
					name = executingAssembly.GetName();
				}
				catch
				{
					// If GetName throws, the name is rebuilt by parsing FullName.
					name = new AssemblyName(executingAssembly.FullName);
				}
				byte[] publicKeyToken = name.GetPublicKeyToken();
				// An empty token is handled like a missing one, so an assembly without a token
				// contributes no token bytes.
				if (publicKeyToken != null && publicKeyToken.Length == 0)
				{
					publicKeyToken = null;
				}
				if (publicKeyToken != null)
				{
					list.AddRange(publicKeyToken);
				}
				list.AddRange(Encoding.Unicode.GetBytes(name.Name));
				int token = GetMetadataToken(typeof(AssemblyKey));
				int marker = MarkerOne.cd();
				// The bytes of the two tokens are interleaved in a fixed order; changing that
				// order changes every derived key.
				list.Add((byte)(token >> 8));
				list.Add((byte)(marker >> 8));
				list.Add((byte)(token >> 16));
				list.Add((byte)(marker >> 24));
				list.Add((byte)(token >> 24));
				list.Add((byte)marker);
				list.Add((byte)token);
				list.Add((byte)(marker >> 16));
				int count = list.Count;
				// Each byte is added and then mixed by a shift-add and a shift-xor, and its list
				// entry is zeroed after use. For example, a first byte of 5 gives 5, then 5 + (5
				// << 20) = 5242885, then 5242885 ^ (5242885 >> 12) = 5242885 ^ 1280 = 5244165.
				for (int i = 0; i != count; i++)
				{
					num += list[i];
					num += num << 20;
					num ^= num >> 12;
					list[i] = 0;
				}
				// These final shift steps spread the late bytes across all 64 bits before the
				// fixed xor.
				num += num << 6;
				num ^= num >> 22;
				num += num << 30;
				num2 = (long)num ^ -3325616301911941483L;
				keyCache.bx(num2);
			}
		}
		finally
		{
			Monitor.Exit(obj);
		}
		return num2;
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
		// Frame 0 is this method, 1 is IsTrustedCaller and 2 is ComputeKey, so frame 3 is
		// ComputeKey's caller. The NoInlining attributes keep that count stable.
		MethodBase method = stackTrace.GetFrame(3)?.GetMethod();
		Type type = method?.DeclaringType;
		// A frame declared by RuntimeMethodHandle, a missing frame or method, or a declaring type
		// from another assembly all give false.
		if (type == typeof(RuntimeMethodHandle))
		{
			return false;
		}
		if (type == null)
		{
			return false;
		}
		if (type.Assembly != typeof(AssemblyKey).Assembly)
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
