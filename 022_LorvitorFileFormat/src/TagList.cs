/*
 * Holds a list of section headers and pulls a channel template and session headers out of them.
 * FindTag returns the first entry whose type matches. ReadChannelTemplate decodes tag 256 as XML
 * and tag 144 as a sampling rate. ReadSessionHeaders walks the entries in order, pairing each 513
 * section with the 512 start time and 514 rate that appeared before it.
 */
using BraneRix.ComponentModel;
using BraneRix.DataEngine.Aliasing;
using BraneRix.DataEngine.LorvitorFileFormat;
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class TagList
{
	private sealed partial class SingleTagFinder
	{
		public short tag;
	}

	private bool isFlagged;

	private int version = 3;

	private List<SectionHeader> entries = new List<SectionHeader>();

	public int GetVersion()
	{
		return this.version;
	}

	public void SetVersion(int value)
	{
		this.version = value;
	}

	public bool GetIsFlagged()
	{
		return this.isFlagged;
	}

	public void SetIsFlagged(bool value)
	{
		this.isFlagged = value;
	}

	public bool HasTag(short tag)
	{
		return this.FindTag(tag) != null;
	}

	private SectionHeader FindTag(short tag)
	{
		SingleTagFinder finder = new SingleTagFinder();
		finder.tag = tag;
		return this.entries.Find(new Predicate<SectionHeader>(finder.Matches));
	}

	public bool HasEntries()
	{
		return this.entries.Count > 0;
	}

	public SectionHeader[] GetEntries()
	{
		return this.entries.ToArray();
	}

	public void AddEntry(SectionHeader entry)
	{
		this.entries.Add(entry);
	}

	public void AddTag(short type, long offset, uint size)
	{
		SectionHeader entry = new SectionHeader(type, offset, size);
		this.entries.Add(entry);
	}

	internal ChannelTemplate ReadChannelTemplate(BinaryReader reader)
	{
		ChannelTemplate result;
		if (!this.HasTag(256))
		{
			result = null;
		}
		else
		{
			string xML = BinaryFileReader.ReadSectionString(this.FindTag(256), reader);
			ChannelTemplate channelTemplate = ChannelTemplate.FromXML(xML);
			// The label is mapped first because its mapping takes the template's original type,
			// which the next line replaces.
			channelTemplate.Label = AliasingManager.Mapper.MapSignalLabel(channelTemplate.Type, channelTemplate.Label, EmbeddedStrings.Lookup(1315342024));
			channelTemplate.Type = AliasingManager.Mapper.MapSignalType(channelTemplate.Type, EmbeddedStrings.Lookup(1315342024));
			SectionHeader rateHeader = this.FindTag(144);
			if (rateHeader != null)
			{
				double num = BinaryFileReader.ReadSectionDouble(rateHeader, reader);
				// A rate of zero or less from tag 144 leaves the rate from the XML unchanged.
				if (num > 0.0)
				{
					channelTemplate.SamplingRate = num;
				}
			}
			result = channelTemplate;
		}
		return result;
	}

	internal LorvitorSessionHeader2[] ReadSessionHeaders(BinaryReader reader, ChannelTemplate template)
	{
		List<LorvitorSessionHeader2> list = new List<LorvitorSessionHeader2>();
		DateTime startTime = DateTime.MinValue;
		double samplingRate = double.NaN;
		foreach (SectionHeader current in this.entries)
		{
			switch (current.Type())
			{
				case 512:
					startTime = StringExtensions.CompactISOAsDateTime(BinaryFileReader.ReadSectionString(current, reader));
					break;
				case 514:
					samplingRate = BinaryFileReader.ReadSectionDouble(current, reader);
					break;
				case 513:
					// A 513 section counts only after both a start time and a rate have appeared.
					// Its sample count is its size divided by BytesPerSample, so 2,000,000 bytes
					// at 2 bytes per sample give 1,000,000 samples.
					if (startTime != DateTime.MinValue && !double.IsNaN(samplingRate))
					{
						list.Add(new LorvitorSessionHeader2(startTime, (int)((long)current.Size() / template.BytesPerSample), template, current.Offset()));
					}
					break;
			}
		}
		return list.ToArray();
	}

	internal long GetDataOffset()
	{
		SectionHeader entry = this.FindTag(144);
		// The 6 bytes are the 16-bit type plus the 32-bit length that WriteDoubleTag puts before
		// its payload; -1 means there is no tag 144.
		return (entry != null) ? (entry.Offset() - 6L) : -1L;
	}
}
