/*
 * Reads and changes 32-bit flag words in place through typed pointers. Each helper treats the
 * pointed-to storage as an int and sets, clears, tests, masks, copies, zeroes or increments it.
 * Other members forward a typed pointer to another routine, usually after casting it to a
 * different pointer type, and a few build an object, copy characters or process a range. No state
 * is kept here, so every effect lands on memory the caller owns, and each pointer must stay valid
 * and cover at least four bytes.
 */
using System.Runtime.InteropServices;

partial class Module1
{
	internal unsafe static void ClearFlag256(ᜈ.ᝏ.ᜁ* flags) => *(int*)flags &= ~256;
	/// <summary>
	/// ORs in 78 (2+4+8+64), so bits 1, 2, 3 and 6 become set and bits already set stay set; the
	/// other fixed-value Set helpers work the same way (62 is 2+4+8+16+32, 38 is 2+4+32).
	/// </summary>
	internal unsafe static void SetFlags78(ᜈ.ᝏ.ᜁ* flags) => *(int*)flags |= 78;
	internal unsafe static void SetFlags62(ᜈ.ᝏ.ᜁ* flags) => *(int*)flags |= 62;
	internal unsafe static void SetFlags3(ᜈ.ᝏ.ᜁ* flags) => *(int*)flags |= 3;
	internal unsafe static void SetFlags38(ᜈ.ᝏ.ᜁ* flags) => *(int*)flags |= 38;
	/// <summary>
	/// The uint is cast to int without changing its bit pattern, so a value such as 0x80000000 sets
	/// the sign bit.
	/// </summary>
	internal unsafe static void SetFlags(ᜈ.ᝏ.ᜁ* flags, uint value) => *(int*)flags |= (int)value;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStatusZero(ᜈ.ᝏ* item) => (int)zj(item) == 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag32(ᜆ.ad* flags) => (*(int*)flags & 32) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag128(ᜆ.ad* flags) => (*(int*)flags & 128) != 0;
	internal unsafe static void SetFlags48(ᜆ.ad* flags) => *(int*)flags |= 48;
	internal unsafe static void SetFlags160(ᜆ.ad* flags) => *(int*)flags |= 160;
	/// <summary>
	/// Mask 28 covers bits 2 to 4 (4+8+16) and value 4 keeps only bit 2, so those three bits end as
	/// 1, 0, 0; for example flags 28 become 4, and flags 3 become 7.
	/// </summary>
	internal unsafe static void ApplyDefaultField(ᜆ.ae* flags) => SetMasked(flags, 28u, 4u);
	/// <summary>
	/// Replaces only the bits inside the mask and drops any value bits outside it; for example
	/// flags 31, mask 28, value 8 gives 31 &amp; ~28 = 3, then 3 | 8 = 11.
	/// </summary>
	internal unsafe static void SetMasked(ᜆ.ae* flags, uint mask, uint value) => *(int*)flags = *(int*)flags & ~(int)mask | (int)(value & mask);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag2048(ᜈ.ᝏ.ᜀ* flags) => (*(int*)flags & 2048) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DiffersFrom(ᜈ.ᝏ.ᜁ* flags, uint* other) => *(int*)flags != *(int*)other;
	internal unsafe static void Route(ᜈ.ᝏ* item, ᜂ* first, ᜄ* second, uint options)
	{
		// When wn holds for the item, the call path takes no options, so the options argument is
		// ignored on that path.
		if (wn((ᜆ.af*)item))
			ᜀ((ᜆ.af*)item, first, second);
		else
			ᜀ((ᜆ.af*)item, first, second, options);
	}
	internal unsafe static void Route(ᜈ.ᝏ* item, ᜄ* second, uint options)
	{
		// Same choice as the overload above: wn selects adk, which takes no options, and otherwise
		// adg receives them.
		if (wn((ᜆ.af*)item))
			adk((ᜆ.af*)item, second);
		else
			adg((ᜆ.af*)item, second, options);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlags5(ᜈ.ᝅ.ᜀ* flags) => HasAnyFlags(flags, 5u);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasAnyFlags(ᜈ.ᝅ.ᜀ* flags, uint mask) => (*(int*)flags & (int)mask) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag8(ᜈ.ᝀ* flags) => (*(int*)flags & 8) != 0;
	internal unsafe static ᜇ.ᜥ* Assign(ᜇ.ᜥ* target, uint* value)
	{
		*(int*)target = *(int*)value;
		// Returns the target so the call can be chained or used as an expression.
		return target;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag32768(ᜈ.au* flags) => (*(int*)flags & 32768) != 0;
	internal unsafe static ᜈ.ᝅ.ᜀ* Reset(ᜈ.ᝅ.ᜀ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag8192(ᜈ.ᝏ.ᜀ* flags) => (*(int*)flags & 8192) != 0;
	internal unsafe static void SetFlag262144(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags |= 262144;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag262144(ᜈ.ᝏ.ᜀ* flags) => (*(int*)flags & 262144) != 0;
	internal unsafe static void SetFlag524288(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags |= 524288;
	internal unsafe static void ClearFlag524288(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags &= ~524288;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasAllFlags786432(ᜈ.ᝏ.ᜀ* flags) => HasAllFlags(flags, 786432u);
	/// <summary>
	/// 1835008 is bits 18, 19 and 20 together, so this clears all three in one step.
	/// </summary>
	internal unsafe static void ClearFlags1835008(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags &= ~1835008;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasAllFlags(ᜈ.ᝏ.ᜀ* flags, uint mask) => (*(int*)flags & (int)mask) == (int)mask;
	internal unsafe static ᜂ* CreateWithDefaults(ᜁ* source)
	{
		// The object from akk receives the following configuration calls in this order, with fixed
		// arguments, before it is returned.
		ᜂ* result = akk(source);
		ᜄ(result, 8);
		ᜁ(result, 0, 0, 0L);
		ᜀ(result, 0, 0, 0L);
		ᜀ(result, 1440, 1440, 0L);
		ᜁ(result, 96, 96, 0L);
		return result;
	}
	internal unsafe static void SetFlag1(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags |= 1;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag1(ᜈ.ᝈ.ᜀ* flags) => (*(int*)flags & 1) != 0;
	/// <summary>
	/// Keeps only bits 20 to 22 (1048576 + 2097152 + 4194304) and zeroes everything else; for
	/// example 0x00F00000 becomes 0x00700000.
	/// </summary>
	internal unsafe static void KeepFlags7340032(ᜈ.au* flags) => *(int*)flags &= 7340032;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckFlags7340096(ᜈ.au* flags) => yv(flags, 7340096u);
	/// <summary>
	/// Passes the bits 20 to 22 mask together with a value that has only bit 22 set.
	/// </summary>
	internal unsafe static void SetField4194304(ᜈ.au* flags) => ᜀ(flags, 7340032u, 4194304u);
	internal unsafe static void SetFlag2(ᜈ.ᝅ.ᜀ* flags) => *(int*)flags |= 2;
	internal unsafe static void SetFlag8(ᜈ.ᝅ.ᜀ* flags) => *(int*)flags |= 8;
	internal unsafe static void SetFlags5(ᜈ.ᝅ.ᜀ* flags) => *(int*)flags |= 5;
	/// <summary>
	/// Only the pointer type changes and no data is converted; the forwarding members below work
	/// through this same cast.
	/// </summary>
	internal unsafe static ᜈ.ᝃ* AsBase(ᜈ.ᝇ* item) => (ᜈ.ᝃ*)item;
	internal unsafe static ᜈ.ᝄ* GetFirst(ᜈ.ᝇ* item) => avk((ᜈ.ᝃ*)item);
	internal unsafe static ᜈ.ᝄ* GetLast(ᜈ.ᝇ* item) => avl((ᜈ.ᝃ*)item);
	internal unsafe static uint GetValue(ᜈ.ᝇ* item) => ᜃ((ᜈ.ᝃ*)item);
	internal unsafe static void ApplyFirst(ᜈ.ᝇ* item, uint value) => ᜀ((ᜈ.ᝃ*)item, value);
	internal unsafe static void ApplySecond(ᜈ.ᝇ* item, uint value) => ᜁ((ᜈ.ᝃ*)item, value);
	internal unsafe static void ApplyFirst(ᜈ.ᝇ* item, int value) => ᜀ((ᜈ.ᝃ*)item, value);
	internal unsafe static void ApplySecond(ᜈ.ᝇ* item, int value) => ᜁ((ᜈ.ᝃ*)item, value);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Matches(ᜈ.ᝇ* item, ᜇ.ᝥ* other) => ᜀ((ᜈ.ᝃ*)item, other);
	internal unsafe static void SetFlag4(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags |= 4;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag4(ᜈ.ᝈ.ᜀ* flags) => (*(int*)flags & 4) != 0;
	internal unsafe static void SetFlag8(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags |= 8;
	internal unsafe static void ClearFlag8(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags &= ~8;
	internal unsafe static void SetFlag32(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags |= 32;
	internal unsafe static void ClearFlag32(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags &= ~32;
	/// <summary>
	/// Has the same effect as ClearFlag32.
	/// </summary>
	internal unsafe static void ResetFlag32(ᜈ.ᝈ.ᜀ* flags) => *(int*)flags &= ~32;
	internal unsafe static ᜈ.ᝈ.ᜀ* Assign(ᜈ.ᝈ.ᜀ* flags, uint value)
	{
		*(int*)flags = (int)value;
		return flags;
	}
	/// <summary>
	/// XOR leaves exactly the bits that differ, giving 0 when the words are equal; for example 5 ^
	/// 3 = 6.
	/// </summary>
	internal unsafe static uint Difference(ᜈ.ᝈ.ᜀ* flags, ᜈ.ᝈ.ᜀ* other) => (uint)(*(int*)flags ^ *(int*)other);
	internal unsafe static uint ProcessRange(ᜈ.ᝏ* item, ᜈ.ᝇ* range, int start, int end, ᜈ.ᝅ* context, ᜈ.ᝋ* state)
	{
		uint result = 0u;
		// A zero from avs returns 0 without calling the worker.
		if (avs(range) != 0u)
		{
			// The count is one more than avs returns, so 4 becomes 5; a result of uint.MaxValue
			// wraps the count to 0 in an unchecked context.
			uint count = avs(range) + 1u;
			ᜈ.ᝅ* data = are(range);
			result = ᜀ(item, data, count, start, end, context, state);
			// A nonzero result writes 7 into the first word of state, but only when the caller
			// supplied a state pointer.
			if (result != 0u && state != null)
				*(int*)state = 7;
		}
		return result;
	}
	internal unsafe static ᜇ.ᜥ* Reset(ᜇ.ᜥ* target)
	{
		*(int*)target = 0;
		return target;
	}
	internal unsafe static ᜇ.ᜥ* Assign(ᜇ.ᜥ* target, ᜇ.ᜥ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}
	internal unsafe static ᜈ.ᝂ.ᜁ* Reset(ᜈ.ᝂ.ᜁ* target)
	{
		*(int*)target = 0;
		return target;
	}
	internal unsafe static ᜈ.ᝇ* CopyFrom(ᜈ.ᝇ* target, ᜈ.ᝇ* source)
	{
		ᜀ(target, source);
		return target;
	}
	internal unsafe static ᜈ.ᝣ* CopyFrom(ᜈ.ᝣ* target, ᜈ.ᝣ* source)
	{
		axh(target, source);
		return target;
	}
	internal unsafe static ᜈ.ᝈ.ᜀ* Reset(ᜈ.ᝈ.ᜀ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}
	/// <summary>
	/// Returns the argument unchanged, with no copy and no check.
	/// </summary>
	internal unsafe static ᜈ.ᝄ** PassThrough(ᜈ.ᝄ** items) => items;
	internal unsafe static ᜈ.ᝅ** PassThrough(ᜈ.ᝅ** items) => items;
	internal unsafe static void SetFlag8(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags |= 8;
	internal unsafe static void SetFlag32(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags |= 32;
	internal unsafe static void ClearFlags56(ᜈ.ᝏ.ᜀ* flags) => *(int*)flags &= ~56;
	internal unsafe static ᜈ.ᝏ.ᜂ Increment(ᜈ.ᝏ.ᜂ* value)
	{
		*(int*)value = *(int*)value + 1;
		return (ᜈ.ᝏ.ᜂ)(*(int*)value);
	}
	/// <summary>
	/// The ᜟ pointer is accepted but not forwarded; only target, text, length and options reach ᜀ.
	/// </summary>
	internal unsafe static int ProcessText(ᜂ* target, char* text, int length, ᜟ* unused, t* options) => ᜀ(target, text, length, options);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag1024(ᜊ.bz* flags) => (*(int*)flags & 1024) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag8192(ᜊ.bz* flags) => (*(int*)flags & 8192) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasAnyFlags9216(ᜊ.bz* flags) => HasAnyFlags(flags, 9216u);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasAnyFlags(ᜊ.bz* flags, uint mask) => (*(int*)flags & (int)mask) != 0;
	internal unsafe static void SetFlag8(ᜊ.cc.ᜀ* flags) => *(int*)flags |= 8;
	internal unsafe static void SetFlag16(ᜊ.cc.ᜀ* flags) => *(int*)flags |= 16;
	internal unsafe static void SetFlag32(ᜊ.cc.ᜀ* flags) => *(int*)flags |= 32;
	internal unsafe static void ClearFlags56(ᜊ.cc.ᜀ* flags) => *(int*)flags &= ~56;
	internal unsafe static void Shutdown(ᜊ.cc* item)
	{
		// ᜅ runs with false before qg runs on the same item.
		ᜅ(item, false);
		qg(item);
	}
	internal unsafe static ᜊ.cc.ᜃ Increment(ᜊ.cc.ᜃ* value)
	{
		*(int*)value = *(int*)value + 1;
		return (ᜊ.cc.ᜃ)(*(int*)value);
	}
	internal unsafe static ᜊ.bz* Reset(ᜊ.bz* flags)
	{
		*(int*)flags = 0;
		return flags;
	}
	internal unsafe static void SetFlag16(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 16;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag16(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 16) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag32(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 32) != 0;
	internal unsafe static void SetFlag64(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 64;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag64(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 64) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag128(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 128) != 0;
	internal unsafe static void SetFlag256(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 256;
	internal unsafe static void SetFlags48(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 48;
	internal unsafe static void ClearFlags48(ᜊ.ca.ᜁ* flags) => *(int*)flags &= ~48;
	internal unsafe static void SetFlags192(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 192;
	internal unsafe static void ClearFlags192(ᜊ.ca.ᜁ* flags) => *(int*)flags &= ~192;
	/// <summary>
	/// Returns bits 4 to 7 in their original positions without shifting; for example 0x1F3 gives
	/// 0xF0.
	/// </summary>
	internal unsafe static uint GetFlags240(ᜊ.ca.ᜁ* flags) => (uint)(*(int*)flags & 240);
	/// <summary>
	/// 496 covers bits 4 to 8 and the value is not shifted, so the caller passes bits already in
	/// position; for example 48 sets bits 4 and 5 and clears bits 6 to 8.
	/// </summary>
	internal unsafe static void SetField496(ᜊ.ca.ᜁ* flags, uint value) => SetMasked(flags, 496u, value);
	internal unsafe static ᜊ.ca.ᜁ* Reset(ᜊ.ca.ᜁ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}
	internal unsafe static ᜊ.ca.ᜁ* Assign(ᜊ.ca.ᜁ* flags, uint value)
	{
		*(int*)flags = (int)value;
		return flags;
	}
	internal unsafe static ᜊ.ca.ᜁ* Assign(ᜊ.ca.ᜁ* flags, uint* value)
	{
		*(int*)flags = *(int*)value;
		return flags;
	}
	internal unsafe static uint GetValue(ᜊ.ca.ᜁ* flags) => (uint)(*(int*)flags);
	/// <summary>
	/// Same masked replace as the overload above, applied to a different flag type.
	/// </summary>
	internal unsafe static void SetMasked(ᜊ.ca.ᜁ* flags, uint mask, uint value) => *(int*)flags = *(int*)flags & ~(int)mask | (int)(value & mask);
	internal unsafe static ᜊ.cb.ᜂ* Reset(ᜊ.cb.ᜂ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}
	/// <summary>
	/// Overwrites the whole word, so every bit except bit 2 is cleared, unlike the OR-based Set
	/// helpers.
	/// </summary>
	internal unsafe static void ResetTo4(ᜊ.cc.ᜀ* flags) => *(int*)flags = 4;
	internal unsafe static void SetFlag64(ᜊ.cc.ᜀ* flags) => *(int*)flags |= 64;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag64(ᜊ.cc.ᜀ* flags) => (*(int*)flags & 64) != 0;
	internal unsafe static void SetFlag1024(ᜊ.cc.ᜀ* flags) => *(int*)flags |= 1024;
	internal unsafe static ᜊ.cc.ᜀ* InitTo2048(ᜊ.cc.ᜀ* flags)
	{
		*(int*)flags = 2048;
		return flags;
	}
	internal unsafe static ᜊ.cc.ᜁ* Reset(ᜊ.cc.ᜁ* flags)
	{
		*(int*)flags = 0;
		return flags;
	}
	internal unsafe static ᜊ.cc.ᜁ* Assign(ᜊ.cc.ᜁ* flags, uint* value)
	{
		*(int*)flags = *(int*)value;
		return flags;
	}
	internal unsafe static void Release(ᜊ.cc* item)
	{
		// adj runs on the item viewed as ᜆ.af, and then qf runs on the original pointer.
		adj((ᜆ.af*)item);
		qf(item);
	}
	/// <summary>
	/// Forwards to azr with a zero 64-bit argument in front of the value.
	/// </summary>
	internal unsafe static void ApplyAtStart(ᜊ.cc* item, uint value) => azr(item, 0L, value);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSupported(ᜊ.cc* item) => true;
	internal unsafe static ᜊ.cc.ᜂ Increment(ᜊ.cc.ᜂ* value)
	{
		*(int*)value = *(int*)value + 1;
		return (ᜊ.cc.ᜂ)(*(int*)value);
	}
	internal unsafe static char* DuplicateChars(char* source, uint length)
	{
		// Each char is two bytes and the product is computed as ulong, so no uint length can
		// overflow it; a length of 10 gives 20 bytes.
		ulong size = length * 2ul;
		// Asks ᜀ for four bytes more than the copy needs, with 64 as the second argument, so 10
		// chars request 24 bytes; those extra bytes are not written here.
		char* copy = (char*)ᜀ(size + 4ul, 64u);
		// The copy happens only when allocation succeeded, and a null result is returned to the
		// caller as is.
		if (copy != null)
			ᜁ((void*)copy, (void*)source, size);
		return copy;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag1(ᜊ.bz* flags) => (*(int*)flags & 1) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag2(ᜊ.bz* flags) => (*(int*)flags & 2) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag16(ᜊ.bz* flags) => (*(int*)flags & 16) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag32(ᜊ.bz* flags) => (*(int*)flags & 32) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag64(ᜊ.bz* flags) => (*(int*)flags & 64) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag128(ᜊ.bz* flags) => (*(int*)flags & 128) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag2048(ᜊ.bz* flags) => (*(int*)flags & 2048) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag4096(ᜊ.bz* flags) => (*(int*)flags & 4096) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag16384(ᜊ.bz* flags) => (*(int*)flags & 16384) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasAnyFlags9728(ᜊ.bz* flags) => HasAnyFlags(flags, 9728u);
	internal unsafe static void SetFlag1(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 1;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag1(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 1) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag2(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 2) != 0;
	internal unsafe static void SetFlag4(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 4;
	/// <summary>
	/// Returns 4 or 0 instead of a bool, which keeps the bit in its original position.
	/// </summary>
	internal unsafe static uint GetFlag4(ᜊ.ca.ᜁ* flags) => (uint)(*(int*)flags & 4);
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag4(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 4) != 0;
	internal unsafe static void SetFlag8(ᜊ.ca.ᜁ* flags) => *(int*)flags |= 8;
	internal unsafe static void ClearFlag8(ᜊ.ca.ᜁ* flags) => *(int*)flags &= ~8;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag8(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 8) != 0;
	/// <summary>
	/// Overwrites the word so that only bit 8 stays set.
	/// </summary>
	internal unsafe static void ResetTo256(ᜊ.ca.ᜁ* flags) => *(int*)flags = 256;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag256(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 256) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFlag512(ᜊ.ca.ᜁ* flags) => (*(int*)flags & 512) != 0;
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckFlags1536(ᜊ.ca.ᜁ* flags) => ayn(flags, 1536u);
	internal unsafe static ᜊ.ca.ᜁ* Assign(ᜊ.ca.ᜁ* flags, ᜊ.ca.ᜁ* other)
	{
		*(int*)flags = *(int*)other;
		return flags;
	}
	/// <summary>
	/// Bitwise AND of the two words gives the bits set in both; for example 6 &amp; 3 = 2.
	/// </summary>
	internal unsafe static uint Intersect(ᜊ.ca.ᜁ* flags, uint* other) => (uint)(*(int*)flags & *(int*)other);
}
