/*
 * Custom interop marshaler that fills a DvdTitleAttributes object from a native buffer by walking
 * one pointer field by field. It reads the app mode, the video attributes and the audio stream
 * count. Then come eight audio attribute blocks, eight multichannel entries of eight mixing infos
 * and eight coefficients each, the subpicture stream count and thirty-two subpicture blocks. The
 * read order must match the native layout exactly, because each step advances the pointer by the
 * marshaled size of the field just read.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib.Dvd;
using BraneRix.DataEngine;

internal sealed class DvdTitleAttributesMarshaler : MarshalerBase
{
	// Methods
	public DvdTitleAttributesMarshaler(string value) : base(value)
	{
	}

	public override object MarshalNativeToManaged(IntPtr pNativeData)
	{
		int coeffIndex;
		int mixIndex;
		// Fills the object already held in managedObject instead of creating one, and the method
		// returns null. If managedObject is not a DvdTitleAttributes, the as cast yields null and
		// the next line throws.
		DvdTitleAttributes attributes =this.managedObject as DvdTitleAttributes;
		attributes.AppMode = (DvdTitleAppMode)Marshal.ReadInt32(pNativeData);
		// The offset is added through ToInt64, so the pointer arithmetic is done in 64 bits in
		// both 32-bit and 64-bit processes.
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(int)));
		attributes.VideoAttributes = (DvdVideoAttributes)Marshal.PtrToStructure(pNativeData, typeof(DvdVideoAttributes));
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(DvdVideoAttributes)));
		attributes.ulNumberOfAudioStreams = Marshal.ReadInt32(pNativeData);
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(int)));
		attributes.AudioAttributes = new DvdAudioAttributes[8];
		int index = 0;
		do
		{
			attributes.AudioAttributes[index] = (DvdAudioAttributes)Marshal.PtrToStructure(pNativeData, typeof(DvdAudioAttributes));
			pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(DvdAudioAttributes)));
			index++;
			
		} while (index < 8);
		attributes.MultichannelAudioAttributes = new DvdMultichannelAudioAttributes[8];
		int channelIndex = 0;
		do
		{
			// In each multichannel entry, the eight coefficients follow right after its eight
			// mixing infos, so the two inner loops must stay in this order.
			attributes.MultichannelAudioAttributes[channelIndex].Info = new DvdMUAMixingInfo[8];
			mixIndex = 0;
			do
			{
				attributes.MultichannelAudioAttributes[channelIndex].Info[mixIndex] = (DvdMUAMixingInfo)Marshal.PtrToStructure(pNativeData, typeof(DvdMUAMixingInfo));
				pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(DvdMUAMixingInfo)));
				mixIndex++;
				
			} while (mixIndex < 8);
			attributes.MultichannelAudioAttributes[channelIndex].Coeff = new DvdMUACoeff[8];
			coeffIndex = 0;
			do
			{
				attributes.MultichannelAudioAttributes[channelIndex].Coeff[coeffIndex] = (DvdMUACoeff)Marshal.PtrToStructure(pNativeData, typeof(DvdMUACoeff));
				pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(DvdMUACoeff)));
				coeffIndex++;
				
			} while (coeffIndex < 8);
			channelIndex++;
			
		} while (channelIndex < 8);
		// Moves four bytes ahead without reading them before it reads the subpicture count.
		pNativeData = (IntPtr)(pNativeData.ToInt64() + 4L);
		attributes.ulNumberOfSubpictureStreams = Marshal.ReadInt32(pNativeData);
		pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(int)));
		attributes.SubpictureAttributes = new DvdSubpictureAttributes[32];
		int subpictureIndex = 0;
		do
		{
			attributes.SubpictureAttributes[subpictureIndex] = (DvdSubpictureAttributes)Marshal.PtrToStructure(pNativeData, typeof(DvdSubpictureAttributes));
			pNativeData = (IntPtr)(pNativeData.ToInt64() + Marshal.SizeOf(typeof(DvdSubpictureAttributes)));
			subpictureIndex++;
			
		} while (subpictureIndex < 32);
		return null;
	}

	public override int GetNativeDataSize()
	{
		// Fixed byte count reported to the interop layer as the native size of the whole block.
		return 3208;
	}

	public static ICustomMarshaler GetInstance(string cookie)
	{
		return new DvdTitleAttributesMarshaler(cookie);
	}
}
