/*
 * Custom interop marshaler that fills a DvdKaraokeAttributes object from a native buffer. It reads
 * a version byte, two 32-bit flags, a channel assignment and eight 16-bit channel content codes,
 * in that order, advancing the pointer after each field. The values go into the object held in
 * managedObject, and the method returns null.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib.Dvd;
using BraneRix.DataEngine;

internal sealed class KaraokeAttributesMarshaler : MarshalerBase
{
	// Methods
	public KaraokeAttributesMarshaler(string value) : base(value)
	{
	}

	public override object MarshalNativeToManaged(IntPtr pNativeData)
	{
		DvdKaraokeAttributes attributes =this.managedObject as DvdKaraokeAttributes;
		attributes.bVersion = Marshal.ReadByte(pNativeData);
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(byte)));
		// Skips three bytes after the version byte, so the first flag is read at offset 4.
		pNativeData = (IntPtr)(pNativeData.ToInt64() + 3L);
		attributes.fMasterOfCeremoniesInGuideVocal1 = Marshal.ReadInt32(pNativeData) != 0;
		// Marshal.SizeOf(typeof(bool)) is 4, matching the 32-bit integer just read.
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(bool)));
		attributes.fDuet = Marshal.ReadInt32(pNativeData) != 0;
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(bool)));
		attributes.ChannelAssignment = (DvdKaraokeAssignment)Marshal.ReadInt32(pNativeData);
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(Enum.GetUnderlyingType(typeof(DvdKaraokeAssignment))));
		attributes.wChannelContents = new DvdKaraokeContents[8];
		int index = 0;
		do
		{
			attributes.wChannelContents[index] = (DvdKaraokeContents)Marshal.ReadInt16(pNativeData);
			pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(Enum.GetUnderlyingType(typeof(DvdKaraokeContents))));
			index++;
			
		} while (index < 8);
		return null;
	}

	public override int GetNativeDataSize()
	{
		return 32;
	}

	public static ICustomMarshaler GetInstance(string cookie)
	{
		return new KaraokeAttributesMarshaler(cookie);
	}
}
