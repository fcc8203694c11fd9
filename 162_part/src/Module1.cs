/*
 * Helpers that work on the first 32-bit word of a struct through a pointer: they copy that word
 * from another instance, store a raw value into it, or test, set and clear single bits in it.
 * Other helpers forward to functions held elsewhere in the class, adding a null check, a fixed
 * argument or a flag test on the way. A few allocation helpers pick a path by size or flags, and
 * they call us when an allocation comes back null. Nothing here keeps state; every effect lands in
 * caller-supplied memory, which must hold at least four bytes, or eight where a long is read.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


internal partial class Module1
{
	/// <summary>
	/// Copies only the first four bytes of source over target and returns target so assignments can
	/// be chained; bytes past that first int are not copied.
	/// </summary>
	[SpecialName]
	internal static unsafe ᜇ.ᜥ* ᜀ(ᜇ.ᜥ* target, ᜇ.ᜥ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	/// <summary>
	/// Same four-byte copy as above, for this type.
	/// </summary>
	[SpecialName]
	internal static unsafe ᜇ.ᜨ* ᜀ(ᜇ.ᜨ* target, ᜇ.ᜨ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[SpecialName]
	internal static unsafe ᜆ.ad* ᜀ(ᜆ.ad* target, ᜆ.ad* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	/// <summary>
	/// Forwards to the eight-argument overload with source fifth, 2u fourth and zeros elsewhere, so
	/// every caller of this short form gets those fixed arguments.
	/// </summary>
	internal static unsafe void ᜀ(ᜂ* target, ᜄ* source)
	{
		ᜀ(target, 0, 0, 2u, source, 0L, 0u, 0L);
	}

	internal static unsafe void ᜀ(ᜂ* target, s* source)
	{
		// Passes the two-argument overload's result straight to aci; unlike acb, no null check
		// happens first.
		aci(ᜀ(target, (void*)source));
	}

	[SpecialName]
	internal static unsafe ᜈ.au* ᜀ(ᜈ.au* target, ᜈ.au* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[SpecialName]
	internal static unsafe ᜈ.ᝀ* ᜀ(ᜈ.ᝀ* target, ᜈ.ᝀ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	internal static unsafe ᜈ.ᝃ* ᜀ(ᜈ.ᝃ* target, ᜈ.ᝃ* source)
	{
		// The third argument is always true for this overload; target is returned for chaining.
		axi(target, source, true);
		var result = target;
		return result;
	}

	internal static unsafe ᜈ.ᝆ* ᜀ(ᜈ.ᝆ* target, ᜈ.ᝆ* source)
	{
		ud(target, source);
		var result = target;
		return result;
	}

	[SpecialName]
	internal static unsafe ᜈ.ᝏ.ᜁ* ᜀ(ᜈ.ᝏ.ᜁ* target, ᜈ.ᝏ.ᜁ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	/// <summary>
	/// acb skips aci and yields 0 for a null pointer; that return value is dropped here.
	/// </summary>
	internal static unsafe void ᜀ(void* pointer)
	{
		acb(pointer);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜆ.ᜰ.ᜀ* flags)
	{
		var result = (*(int*)flags & 1) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜁ(ᜆ.ᜰ.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 4) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	/// <summary>
	/// Reads eight bytes as a long, the same eight bytes vu reinterprets as an ᜁ pointer, so true
	/// means that stored pointer is non-null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜆ.ᜰ* value)
	{
		int isSet;
		if (*(long*)value != 0)
		{
			isSet = 1;
		}
		else
		{
			isSet = 0;
		}
		var result = isSet != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜆ.ᜱ* value)
	{
		// Both checks run on every call, even when the first already gave true, because the second
		// is not short-circuited.
		var result = ᜄ(value);
		if (ᜃ(value))
		{
			result = true;
		}

		var outcome = result;
		return outcome;
	}

	internal static unsafe ᜆ.ad* ᜀ(ᜆ.ad* target, uint bits)
	{
		*(int*)target = (int)bits;
		return target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜉ.ᝨ* flags)
	{
		// True when either bit 8 or bit 10 is set, since 1280 is 256 plus 1024.
		var result = xa(flags, 1280u);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool wt(ᜉ.ᝨ* flags)
	{
		// True only when bits 3 and 6 are both set, since 72 is 8 plus 64; flags 0x48 gives true
		// and 0x40 gives false.
		var result = ᜁ(flags, 72u);
		return result;
	}

	[SpecialName]
	internal static unsafe ᜉ.ᝨ* ᜀ(ᜉ.ᝨ* target, ᜉ.ᝨ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	internal static unsafe ᜉ.ᝨ* ᜀ(ᜉ.ᝨ* target, uint bits)
	{
		*(int*)target = (int)bits;
		return target;
	}

	internal static unsafe uint wu(ᜉ.ᝨ* flags)
	{
		var result = (uint)(*(int*)flags);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool xa(ᜉ.ᝨ* flags, uint mask)
	{
		byte bit;
		// Any-bit test: with mask 48, flags 0x10 already gives true.
		if ((*(int*)flags & (int)mask) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜁ(ᜉ.ᝨ* flags, uint mask)
	{
		int allSet;
		// All-bits test: every bit of mask must be present, so a mask of 0 always yields true.
		if ((*(int*)flags & (int)mask) == (int)mask)
		{
			allSet = 1;
		}
		else
		{
			allSet = 0;
		}
		var result = allSet != 0;
		return result;
	}

	[SpecialName]
	internal static unsafe ᜉ.ᝩ* ᜀ(ᜉ.ᝩ* target, ᜉ.ᝩ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[SpecialName]
	internal static unsafe ᜉ.ᝪ.ᜀ* ᜀ(ᜉ.ᝪ.ᜀ* target, ᜉ.ᝪ.ᜀ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[SpecialName]
	internal static unsafe ᜉ.ᝪ.ᜁ* ᜀ(ᜉ.ᝪ.ᜁ* target, ᜉ.ᝪ.ᜁ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	internal static unsafe ᜉ.ᝪ.ᜁ* ᜀ(ᜉ.ᝪ.ᜁ* target, uint bits)
	{
		*(int*)target = (int)bits;
		return target;
	}

	/// <summary>
	/// Clears bit 0 only; -2 is every bit except bit 0.
	/// </summary>
	internal static unsafe void ᜀ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -2;
	}

	/// <summary>
	/// Sets bit 10 (1024); ᜂ clears it and xi tests it, so the three form one on/off switch.
	/// </summary>
	internal static unsafe void ᜁ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 1024;
	}

	internal static unsafe void ᜂ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -1025;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool xi(ᜉ.ᝫ.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 1024) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	/// <summary>
	/// Clears bits 0 and 1 together; ᜄ below does the same through this call.
	/// </summary>
	internal static unsafe void ᜃ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -4;
	}

	internal static unsafe void ᜄ(ᜉ.ᝫ.ᜀ* flags)
	{
		ᜃ(flags);
	}

	/// <summary>
	/// Sets bits 0 to 12 (8191 is 2^13 - 1); ᜁ below sets bits 0 to 13 with 16383.
	/// </summary>
	internal static unsafe void ᜀ(ᜉ.ᝫ.ᜁ* flags)
	{
		*(int*)flags = *(int*)flags | 8191;
	}

	internal static unsafe void ᜁ(ᜉ.ᝫ.ᜁ* flags)
	{
		*(int*)flags = *(int*)flags | 16383;
	}

	[SpecialName]
	internal static unsafe ᜉ.ᝫ.ᜁ* ᜀ(ᜉ.ᝫ.ᜁ* target, ᜉ.ᝫ.ᜁ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	internal static unsafe void ᜀ(ᜉ.ᝫ* value, uint flags)
	{
		// Reinterprets the pointer as ᜆ.af*, so adg reads it with that layout, and passes 0 as the
		// middle argument.
		adg((ᜆ.af*)value, 0L, flags);
	}

	internal static unsafe uint ᜀ(ᜉ.ᝫ* value, uint flags, int count)
	{
		// Passes count twice, filling both count parameters of the four-argument overload.
		var result = ᜀ(value, flags, count, count);
		return result;
	}

	[SpecialName]
	internal static unsafe ᜉ.ᝫ.ᜃ* ᜀ(ᜉ.ᝫ.ᜃ* target, ᜉ.ᝫ.ᜃ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool xt(ᜉ.ᝫ* value)
	{
		int isZero;
		if ((int)xv(value) == 0)
		{
			isZero = 1;
		}
		else
		{
			isZero = 0;
		}
		var result = isZero != 0;
		return result;
	}

	internal static unsafe ᜉ.ᝫ* ᜀ(ᜁ* owner)
	{
		// Uses index 0 of owner; the setter below writes the same slot.
		var result = ᜀ(owner, 0);
		return result;
	}

	internal static unsafe void ᜀ(ᜁ* owner, ᜉ.ᝫ* value)
	{
		ᜀ(owner, 0, value);
	}

	internal static unsafe void* xx(ᜉ.ᝫ* value, uint flags)
	{
		// Runs ᜂ on the object first; bit 0 of flags then decides whether acl is also called with
		// the pointer and the fixed size 3344. The same pointer is returned either way.
		ᜂ(value);
		if ((flags & 1u) != 0u)
		{
			acl((void*)value, 3344ul);
		}

		var result = (void*)value;
		return result;
	}

	internal static unsafe ᜯ* um()
	{
		ᜯ* result = null;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜈ.au* flags)
	{
		byte bit;
		// Tests bit 18 (262144); ᜁ below tests bit 22 (4194304).
		if ((*(int*)flags & 262144) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜁ(ᜈ.au* flags)
	{
		byte bit;
		if ((*(int*)flags & 4194304) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	internal static unsafe ᜈ.au* ᜀ(ᜈ.au* target, uint bits)
	{
		*(int*)target = (int)bits;
		return target;
	}

	internal static unsafe uint yq(ᜈ.au* flags)
	{
		var result = (uint)(*(int*)flags);
		return result;
	}

	internal static unsafe void ᜀ(ᜈ.ᝏ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -2;
	}

	/// <summary>
	/// -4100 is the complement of 4099, so bits 0, 1 and 12 are cleared together.
	/// </summary>
	internal static unsafe void ᜁ(ᜈ.ᝏ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -4100;
	}

	internal static unsafe void ᜂ(ᜈ.ᝏ.ᜀ* flags)
	{
		ᜁ(flags);
	}

	/// <summary>
	/// Assigns 2 outright rather than OR-ing, so every other bit already in the word is discarded.
	/// </summary>
	internal static unsafe void ᜀ(ᜈ.ᝏ.ᜁ* flags)
	{
		*(int*)flags = 2;
	}

	internal static unsafe void ᜁ(ᜈ.ᝏ.ᜁ* flags)
	{
		*(int*)flags = *(int*)flags | 4;
	}

	/// <summary>
	/// Sets bits 2 and 3 at once (12 is 4 plus 8).
	/// </summary>
	internal static unsafe void ᜂ(ᜈ.ᝏ.ᜁ* flags)
	{
		*(int*)flags = *(int*)flags | 12;
	}

	internal static unsafe ᜈ.ᝏ* ye(ᜁ* owner)
	{
		var result = ᜀ(owner, 0);
		return result;
	}

	internal static unsafe void ᜀ(ᜁ* owner, ᜈ.ᝏ* value)
	{
		ᜀ(owner, 0, value);
	}

	internal static unsafe void* ᜀ(ᜈ.ᝏ* value, uint flags)
	{
		// Same pattern as xx: cleanup through aui, then acl with 4327 only when bit 0 of flags is
		// set.
		aui(value);
		if ((flags & 1u) != 0u)
		{
			acl((void*)value, 4327ul);
		}

		var result = (void*)value;
		return result;
	}

	[SpecialName]
	internal static unsafe ᜊ.bz* ᜀ(ᜊ.bz* target, ᜊ.bz* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[SpecialName]
	internal static unsafe ᜊ.ca.ᜁ* ᜀ(ᜊ.ca.ᜁ* target, ᜊ.ca.ᜁ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	[SpecialName]
	internal static unsafe ᜊ.cc.ᜁ* ᜀ(ᜊ.cc.ᜁ* target, ᜊ.cc.ᜁ* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	/// <summary>
	/// When un returns nonzero, only its low 24 bits are kept and ᜀ(0u, 0L) is called; 0x01000005
	/// yields 5. A code whose low 24 bits are zero still triggers that call yet returns 0.
	/// </summary>
	internal static unsafe int uo()
	{
		uint code;
		var result = 0;
		code = un();
		if (code != 0u)
		{
			result = (int)code & 16777215;
			ᜀ(0u, 0L);
		}

		var outcome = result;
		return outcome;
	}

	internal static ushort up()
	{
		ushort result = 1702;
		return result;
	}

	internal static unsafe void ᜀ(ᜂ* value)
	{
		zx(value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜆ.ae* flags)
	{
		var result = (*(int*)flags & 1) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜊ.bz* flags)
	{
		byte bit;
		// Tests bit 15 (32768).
		if ((*(int*)flags & 32768) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	internal static unsafe ᜊ.bz* ᜀ(ᜊ.bz* target, uint bits)
	{
		*(int*)target = (int)bits;
		return target;
	}

	internal static unsafe uint aag(ᜊ.bz* flags)
	{
		var result = (uint)(*(int*)flags);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜊ.cb.ᜂ* flags)
	{
		var result = (*(int*)flags & 1) != 0;
		return result;
	}

	internal static unsafe void ᜀ(ᜊ.cc.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool aam(ᜊ.cc.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 32) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	/// <summary>
	/// -2097153 is the complement of bit 21, so only that bit is cleared.
	/// </summary>
	internal static unsafe void ᜁ(ᜊ.cc.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -2097153;
	}

	internal static unsafe void ᜂ(ᜊ.cc.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -4;
	}

	internal static unsafe void ᜃ(ᜊ.cc.ᜀ* flags)
	{
		ᜂ(flags);
	}

	/// <summary>
	/// Overwrites the whole word with 4, discarding any other bits.
	/// </summary>
	internal static unsafe void ᜀ(ᜊ.cc.ᜁ* flags)
	{
		*(int*)flags = 4;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜊ.cc.ᜁ* flags, uint* other)
	{
		int differs;
		// Compares the raw 32-bit values, so any differing bit makes the result true.
		if (*(int*)flags != *(int*)other)
		{
			differs = 1;
		}
		else
		{
			differs = 0;
		}
		var result = differs != 0;
		return result;
	}

	internal static unsafe ᜊ.cc* yf(ᜁ* owner)
	{
		var result = ᜀ(owner, 0);
		return result;
	}

	internal static unsafe void ᜀ(ᜁ* owner, ᜊ.cc* value)
	{
		ᜀ(owner, 0, value);
	}

	internal static unsafe ᜁ* ᜀ(ᜁ* owner, uint flags, ᜄ* context, cd* descriptor, sbyte* name, uint size)
	{
		ᜁ* result;
		ᜁ* empty = null;
		result = empty;
		return result;
	}

	/// <summary>
	/// Cleanup through ᜈ, then acl with the fixed size 5712 when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* aaw(ᜊ.cc* value, uint flags)
	{
		ᜈ(value);
		if ((flags & 1u) != 0u)
		{
			acl((void*)value, 5712ul);
		}

		var result = (void*)value;
		return result;
	}

	internal static unsafe ᜂ* uq()
	{
		ᜂ* result = null;
		return result;
	}

	internal static unsafe an* ur()
	{
		an* result = null;
		return result;
	}

	/// <summary>
	/// Bit 6 (64) in flags short-circuits to null without calling ᜁ; other flags pass through
	/// unchanged.
	/// </summary>
	internal static unsafe void* ᜀ(void* pointer, ulong size, uint flags)
	{
		var result = ((flags & 64u) == 0u) ? ᜁ(pointer, size, flags) : null;
		return result;
	}

	internal static unsafe void* ᜀ(ulong size)
	{
		// Always passes flags 64 to ᜁ(size, flags).
		var result = ᜁ(size, 64u);
		return result;
	}

	internal static unsafe void* ᜁ(ulong size)
	{
		var result = ᜀ(size);
		return result;
	}

	internal static unsafe void ᜁ(void* pointer)
	{
		ᜃ(pointer);
	}

	/// <summary>
	/// Chain ᜂ to ᜁ to ᜃ ends in ach, so all three release helpers reach the same call.
	/// </summary>
	internal static unsafe void ᜂ(void* pointer)
	{
		ᜁ(pointer);
	}

	internal static unsafe void* abt(void* pointer, ulong size, uint flags)
	{
		var result = ᜀ(pointer, size, flags);
		return result;
	}

	internal static unsafe void ᜃ(void* pointer)
	{
		ach(pointer);
	}

	/// <summary>
	/// A null allocation triggers us; if us returns, null is still handed back to the caller.
	/// </summary>
	internal static unsafe void* ᜁ(ulong size, uint flags)
	{
		var allocated = ᜀ(size, flags);
		if (allocated == null)
		{
			us();
		}

		var result = allocated;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(void* pointer, ulong size)
	{
		var result = false;
		if (size != 0ul && pointer == null)
		{
			result = true;
		}

		var outcome = result;
		return outcome;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜁ(void* pointer, ulong size)
	{
		var result = false;
		if (size != 0ul && pointer == null)
		{
			result = true;
		}

		var outcome = result;
		return outcome;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜂ(void* pointer, ulong size)
	{
		bool result;
		var check = ᜁ(pointer, size);
		result = check;
		return result;
	}

	internal static unsafe void* vf(void* pointer)
	{
		void* result;
		var returned = ach(pointer);
		result = returned;
		return result;
	}

	internal static unsafe void* aca(void* pointer)
	{
		void* result;
		var returned = acf(pointer);
		result = returned;
		return result;
	}

	internal static unsafe int vg(void* pointer)
	{
		var result = ace(pointer);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜁ* owner, ᜂ* value)
	{
		bool result;
		// Collapses ᜁ's integer result to a bool: any nonzero code means true.
		var code = ᜁ(owner, value);
		int nonZero;
		if (code != 0)
		{
			nonZero = 1;
		}
		else
		{
			nonZero = 0;
		}
		var check = nonZero != 0;
		result = check;
		return result;
	}

	/// <summary>
	/// Null-guard wrapper: a null value returns 0 without calling ᜁ. acb and the ᜀ overload for n
	/// below follow the same pattern.
	/// </summary>
	internal static unsafe int zx(ᜂ* value)
	{
		var result = 0;
		if (value != null)
		{
			result = ᜁ(value);
		}

		var outcome = result;
		return outcome;
	}

	internal static unsafe int acb(void* pointer)
	{
		var result = 0;
		if (pointer != null)
		{
			result = aci(pointer);
		}

		var outcome = result;
		return outcome;
	}

	internal static unsafe int ᜀ(n* value)
	{
		var result = 0;
		if (value != null)
		{
			result = ᜁ(value);
		}

		var outcome = result;
		return outcome;
	}

	internal static uint act()
	{
		uint result;
		var returned = afu();
		result = returned;
		return result;
	}

	internal static unsafe void acp(n* value)
	{
		ᜀ(value);
	}

	internal static unsafe void tt(ᜂ* target, ᜄ* source)
	{
		// Reinterprets source as ᜌ* and always passes 2 as the third argument.
		ᜀ(target, (ᜌ*)source, 2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜂ(ᜆ.ᜰ.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 2) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	internal static unsafe ᜁ* vu(ᜆ.ᜰ* value)
	{
		// Reads the first eight bytes as an address, so this is non-null exactly when ᜀ(ᜆ.ᜰ*)
		// returns true.
		ᜁ* result = (ᜁ*)(*(long*)value);
		return result;
	}

	internal static unsafe void vv(ᜆ.ᜰ* value)
	{
	}

	/// <summary>
	/// Zeroes the whole word, clearing every flag, and returns the same pointer.
	/// </summary>
	internal static unsafe ᜆ.ae* aab(ᜆ.ae* flags)
	{
		*(int*)flags = 0;
		return flags;
	}

	internal static unsafe void ᜀ(ᜆ.af* target, ᜄ* source, uint flags)
	{
		adg(target, source, flags);
	}

	internal static unsafe void ᜀ(ᜆ.af* target, uint flags)
	{
		adg(target, 0L, flags);
	}

	internal static unsafe n* acu()
	{
		n* result = null;
		return result;
	}

	internal static unsafe s* ut()
	{
		s* result = null;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ᜀ(uint code)
	{
		byte bit;
		// Tests the top byte (0xFF000000): 0x01000005 gives true and 0x00FFFFFF gives false, the
		// complement of the 24-bit mask used in uo.
		if ((code & 4278190080u) != 0u)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	/// <summary>
	/// Pre-increment: stores the new value and returns it; past int.MaxValue it wraps unless
	/// checked arithmetic is enabled.
	/// </summary>
	internal static unsafe ᜆ.ᜣ ᜀ(ᜆ.ᜣ* value)
	{
		*(int*)value = *(int*)value + 1;
		var result = (ᜆ.ᜣ)(*(int*)value);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜁ(ᜆ.ᜮ* first, ᜆ.ᜮ* second)
	{
		int differs;
		// Inverse of the two-pointer ᜀ overload.
		if (!ᜀ(first, second))
		{
			differs = 1;
		}
		else
		{
			differs = 0;
		}
		var result = differs != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜆ.ᜱ.ᜀ* flags)
	{
		var result = (*(int*)flags & 1) != 0;
		return result;
	}

	/// <summary>
	/// A null from wo comes back as is; only a non-null result is passed through ᜀ(value, found).
	/// </summary>
	internal static unsafe ᜂ* ws(ᜆ.af* value)
	{
		var found = wo(value);
		if (found != null)
		{
			found = ᜀ(value, found);
		}

		var result = found;
		return result;
	}

	internal static unsafe void* ᜀ(ulong size, void* place)
	{
		var result = place;
		return result;
	}

	internal static long uu()
	{
		var result = long.MaxValue;
		return result;
	}

	internal static unsafe void* abu(ulong size)
	{
		var result = ᜀ(size);
		return result;
	}

	internal static unsafe void aac(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags | 2;
	}

	internal static unsafe void ᜁ(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags & -3;
	}

	internal static unsafe void ᜂ(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags & -9;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool aey(ᜆ.ae* flags)
	{
		byte bit;
		if ((*(int*)flags & 8) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	internal static unsafe void ᜃ(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags | 16;
	}

	internal static unsafe void ᜄ(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags & -17;
	}

	/// <summary>
	/// Keeps bits 1, 2 and 4 (22 is 2 + 4 + 16); aae relies on this mask.
	/// </summary>
	internal static unsafe uint aad(ᜆ.ae* flags)
	{
		var result = (uint)(*(int*)flags & 22);
		return result;
	}

	/// <summary>
	/// Sets bits 3 and 4 together; ᜆ below clears both with -25.
	/// </summary>
	internal static unsafe void ᜅ(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags | 24;
	}

	internal static unsafe void ᜆ(ᜆ.ae* flags)
	{
		*(int*)flags = *(int*)flags & -25;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool aae(ᜆ.ae* flags)
	{
		int matches;
		// True only when bit 4 is set and bits 1 and 2 are clear: flags 24 masks to 16 and gives
		// true, flags 18 masks to 18 and gives false.
		if (aad(flags) == 16u)
		{
			matches = 1;
		}
		else
		{
			matches = 0;
		}
		var result = matches != 0;
		return result;
	}

	internal static unsafe ᜆ.ae* ᜀ(ᜆ.ae* target, uint* source)
	{
		*(int*)target = *(int*)source;
		var result = target;
		return result;
	}

	internal static unsafe void ᜀ(ᜆ.af* value, ulong count)
	{
		// Only a count of exactly 1 calls ᜂ(value, false); every other count does nothing.
		if (count == 1ul)
		{
			ᜂ(value, false);
		}
	}

	internal static unsafe ᜄ* ᜀ(ᜄ* value)
	{
		ᜄ* result = value;
		return result;
	}

	internal static unsafe ᜄ* aff(ᜄ* value)
	{
		ᜄ* result = value;
		return result;
	}

	internal static unsafe ᜄ* afg(ᜄ* value)
	{
		ᜄ* result = value;
		return result;
	}

	internal static unsafe ᜄ* afh(ᜄ* value)
	{
		ᜄ* result = value;
		return result;
	}

	internal static unsafe long ᜀ(ᜄ** first, ᜄ** last)
	{
		// Reads the two stored pointers as longs and divides their byte distance by 16: addresses
		// 0x1000 and 0x1040 give 4. The arithmetic shift rounds a negative distance downward.
		var result = (*(long*)last - *(long*)first) >> 4;
		return result;
	}

	internal static unsafe ulong* ᜀ(ulong* first, ulong* second)
	{
		// On equal values the first pointer is returned, because only a strictly smaller second
		// wins.
		ulong* smaller = (*second < *first) ? second : first;
		var result = smaller;
		return result;
	}

	internal static ulong abv(ulong count)
	{
		ulong size;
		ulong result;
		// 1152921504606846975 is ulong.MaxValue / 16, the largest count whose product fits; a
		// count of 2^60 would wrap to 0, so the size is clamped to ulong.MaxValue instead.
		size = count * 16ul;
		if (count > 1152921504606846975uL)
		{
			size = ulong.MaxValue;
		}

		result = size;
		return result;
	}

	internal static unsafe void* abx(ulong size)
	{
		void* result;
		// Requests of 4096 bytes or more take the ᜂ path, smaller nonzero ones go through abu and
		// then ᜁ with flags 64, and zero returns null without calling either.
		if (size >= 4096ul)
		{
			result = ᜂ(size);
		}
		else if (size != 0ul)
		{
			result = abu(size);
		}
		else
		{
			result = null;
		}
		return result;
	}

	internal static unsafe ᜄ* ᜁ(ᜄ* value)
	{
		ᜄ* result = value;
		return result;
	}

	internal static unsafe ᜄ* afi(ᜄ* value)
	{
		ᜄ* result = value;
		return result;
	}

	internal static unsafe ᜄ* ᜀ(ᜄ* value, long offset)
	{
		var result = value;
		return result;
	}

	internal static unsafe void ᜀ(ᜄ** target, ᜄ* value)
	{
		*(long*)target = (long)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜁ(ᜉ.ᝨ* flags)
	{
		byte bit;
		// Tests bit 9 (512); ᜂ below tests bit 10 and ᜄ tests bit 11.
		if ((*(int*)flags & 512) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜂ(ᜉ.ᝨ* flags)
	{
		byte bit;
		if ((*(int*)flags & 1024) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜃ(ᜉ.ᝨ* flags)
	{
		// True when bit 4 or bit 5 is set (48 is 16 plus 32).
		var result = xa(flags, 48u);
		return result;
	}

	internal static unsafe void ᜅ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 8;
	}

	internal static unsafe void ᜆ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 32;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool xk(ᜉ.ᝫ.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 32) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	/// <summary>
	/// -57 is the complement of 56, clearing bits 3, 4 and 5 together; this undoes ᜅ (bit 3) and ᜆ
	/// (bit 5).
	/// </summary>
	internal static unsafe void ᜇ(ᜉ.ᝫ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -57;
	}

	internal static unsafe ᜉ.ᝫ.ᜂ ᜀ(ᜉ.ᝫ.ᜂ* value)
	{
		*(int*)value = *(int*)value + 1;
		var result = (ᜉ.ᝫ.ᜂ)(*(int*)value);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜄ(ᜉ.ᝨ* flags)
	{
		byte bit;
		if ((*(int*)flags & 2048) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜀ(ᜉ.ᝪ.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 2) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	/// <summary>
	/// Sets bit 7; ᜁ below clears it with -129.
	/// </summary>
	internal static unsafe void agn(ᜉ.ᝪ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags | 128;
	}

	internal static unsafe void ᜁ(ᜉ.ᝪ.ᜀ* flags)
	{
		*(int*)flags = *(int*)flags & -129;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool agp(ᜉ.ᝪ.ᜀ* flags)
	{
		byte bit;
		if ((*(int*)flags & 256) != 0)
		{
			bit = 1;
		}
		else
		{
			bit = 0;
		}
		var result = bit != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ᜂ(ᜉ.ᝪ.ᜀ* flags)
	{
		// 640 is 128 plus 512, the masks for bits 7 and 9, handed to agr.
		var result = agr(flags, 640u);
		return result;
	}
}
