using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads the section layout of a Lorvitor file into a tag list.
/// </summary>
internal sealed class BinaryFileReader
{
    public BinaryFileReader()
    {
    }

    internal static TagList ReadFile(BinaryReader reader)
    {
        byte[] data = reader.ReadBytes(3);
        string laws = System.Text.Encoding.ASCII.GetString(data);

        if (laws != EmbeddedStrings.Lookup(1315342024))
        {
            return null; // File is invalid.
        }

        // The fourth byte is stored as the version.
        int blockSize = reader.ReadByte();
        Int16 Identifier; UInt32 SectionSize;
        TagList header = new TagList();

        header.SetVersion(blockSize);
        TagList parent = header;
        // Read all sections. A section consists of an identifier, and the size of the data.
        // The identifier is a 2 byte, the size is a UInt32.
        while (reader.BaseStream.Position <=
            reader.BaseStream.Length - 6)
        {
            Identifier = reader.ReadInt16();
            SectionSize = reader.ReadUInt32();

            // Store the position of the data.
            long position = reader.BaseStream.Position;
            // An identifier outside 1 to 8191 ends the scan, and that section is not added.
            if (!packet(Identifier))
                break;

            parent.AddTag(Identifier, position, SectionSize);

            // Go to the next data section.
            reader.BaseStream.Seek(SectionSize, SeekOrigin.Current);
        }

        // A zero-size section of type 256 or 513 is taken to extend to the end of the file, and
        // the list is flagged.
        onSelfCollect(parent, reader);

        // A last section that still has size zero is also stretched to the end of the file.
        if (parent.GetEntries().Length > 0
            && parent.GetEntries()[parent.GetEntries().Length - 1].Size() == 0)
        {
            SectionHeader lastCollect = parent.GetEntries()[parent.GetEntries().Length - 1];
            // Adjust the size of the last data section to account for all data.
            lastCollect.SetSize((uint)(reader.BaseStream.Length - lastCollect.Offset()));
        }

        return parent;
    }

    static void onSelfCollect(TagList lorvitorHeader, BinaryReader reader)
    {
        foreach (SectionHeader nc in lorvitorHeader.GetEntries())
        {
            if (nc.Size() != 0) continue;

            if (nc.Type() == 256 || nc.Type() == 513)
            {
                // Correct the size of chunk data.
                nc.SetSize((UInt32)(reader.BaseStream.Length - nc.Offset()));
                lorvitorHeader.SetIsFlagged(true);
            }
        }
    }

    static bool packet(Int16 chunkRef)
    {
        return chunkRef > 0 && chunkRef < 8192;
    }

    /// <summary>
    /// Get the string data of given section.
    /// </summary>
    /// <param name="collection">The section that tells where the data is stored.</param>
    /// <param name="reader">Where to read the data from.</param>
    /// <returns>The string data.</returns>
    internal static string ReadSectionString(SectionHeader collection, BinaryReader reader)
    {
        reader.BaseStream.Seek(collection.Offset(), SeekOrigin.Begin);
        long available = Math.Max(0L, reader.BaseStream.Length - collection.Offset());
        // The length is clamped to the bytes left in the stream and to the int range, so a size
        // that is too large reads only what exists.
        int length = (int)Math.Min((long)collection.Size(), Math.Min(available, (long)int.MaxValue));
        return Encoding.Unicode.GetString(reader.ReadBytes(length));
    }

    /// <summary>
    /// Get the double value stored at the start of given section.
    /// </summary>
    /// <param name="collection">The section that tells where the data is stored.</param>
    /// <param name="reader">Where to read the data from.</param>
    /// <returns>The double value.</returns>
    internal static double ReadSectionDouble(SectionHeader collection, BinaryReader reader)
    {
        reader.BaseStream.Seek(collection.Offset(), SeekOrigin.Begin);
        return reader.ReadDouble();
    }
}
