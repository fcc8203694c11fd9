/*
 * Holds the ordered GDT entries of one record file, read from disk or built up for writing. Open
 * reads line by line through GDTEntry.Read, requires the first line to be a SentenceID entry, and
 * switches decoding when a CodePage line appears. Save puts header lines in front of the collected
 * entries, computes the record length, and writes every line in the chosen encoding. Both calls
 * add to the same list without clearing it, so an instance is meant for a single read or a single
 * write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace BraneRix.GDTInterface
{
    public class GDTFile
    {
        private string _fileName;

        /// <summary>
        /// Returns false for a missing file, a first line other than SentenceID, or any exception;
        /// lines read before a failure stay in the list.
        /// </summary>
        public bool Open(string fileName, int defaultCodePage)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            _fileName = fileName;
            FileStream stream = null;
            _encoding = GetEncoding(defaultCodePage);

            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                GDTEntry entry = GDTEntry.Read(stream, _encoding);
                if (entry == null || entry.ID != GDTEntry.Identifiers.SentenceID)
                    return false;
                _entries.Add(entry);

                while (entry != null)
                {
                    entry = GDTEntry.Read(stream, _encoding);
                    if (entry != null)
                    {
                        // nach codepage testen
                        int codepage;
                        // The new encoding only applies to lines after the CodePage line; earlier
                        // lines keep the decoding they were read with.
                        if (entry.ID == GDTEntry.Identifiers.CodePage && int.TryParse(entry.Data, out codepage))
                            _encoding = GetEncoding(codepage);
                        _entries.Add(entry);
                    }
                }
                return true;
            }
            catch
            {
                
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }

        /// <summary>
        /// Only codes 2 and 3 get their own code page; 0, 1, 4, 5, unknown codes and a failing
        /// lookup all fall back to ASCII.
        /// </summary>
        private Encoding GetEncoding(int codepage)
        {
            // 0 (ASCII)
            // 1 (IBM Code Page 850)
            // 2 (IBM Code Page 437)
            // 3 (Windows-1252)
            // 4 (UTF-8, UTF-16)
            // 5(ISO-8859-15)

            try
            {
                if (codepage == 2)
                    return Encoding.GetEncoding(437);

                if (codepage == 3)
                    return Encoding.GetEncoding(1252);
            }
            catch
            {
            }
            return Encoding.ASCII;
        }

        /// <summary>
        /// Returns a copy, so changes to the array do not reach the file's list.
        /// </summary>
        public GDTEntry[] Entries { get { return _entries.ToArray(); } }

        private List<GDTEntry> _entries = new List<GDTEntry>();


        /// <summary>
        /// Returns the first entry with that id, or null when none matches.
        /// </summary>
        internal GDTEntry FindEntry(int id)
        {
            foreach (GDTEntry entry in _entries)
            {
                if (entry.ID == id)
                    return entry;
            }
            return null;
        }

        internal void AddEntry(GDTEntry entry)
        {
            _entries.Add(entry);
        }

        internal void AddEntry(int id, string data)
        {
            _entries.Add(new GDTEntry(id, data));
        }

        internal void AddEntry(int id, string data, int maxLength)
        {
            _entries.Add(new GDTEntry(id, data, maxLength));
        }

        internal void AddEntries(GDTEntry[] entries)
        {
            _entries.AddRange(entries);
        }

        /// <summary>
        /// Each insert goes to index 0, so the final order is SentenceID 6310, SentenceLength,
        /// receiver and sender (if given, cut to 8 characters), version, code page, then the
        /// existing entries.
        /// </summary>
        internal void Save(string filename, string senderID, string receiverID, int codepage, int version)
        {
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(filename, false, GetEncoding(codepage));
                int size = 0;
                // Codepage einfuegen
                _entries.Insert(0, new GDTEntry(GDTEntry.Identifiers.CodePage, codepage.ToString()));
                _entries.Insert(0, new GDTEntry(GDTEntry.Identifiers.Version_GDT, GetGDTVersionString(version)));

                if (!string.IsNullOrEmpty(senderID))
                    _entries.Insert(0, new GDTEntry(GDTEntry.Identifiers.Sender_GDT_ID, senderID, 8));
                if (!string.IsNullOrEmpty(receiverID))
                    _entries.Insert(0, new GDTEntry(GDTEntry.Identifiers.Receiver_GDT_ID, receiverID, 8));

                // A five-digit placeholder is inserted first so GetTotalSize already counts the 5
                // characters the real value will take.
                _entries.Insert(0, new GDTEntry(GDTEntry.Identifiers.SentenceLength, size.ToString("D5")));
                _entries.Insert(0, new GDTEntry(GDTEntry.Identifiers.SentenceID, 6310.ToString()));


                // compute complete size
                size = GetTotalSize();

                // Index 1 is the SentenceLength line placed just before the SentenceID; a total of
                // 512 becomes "00512".
                _entries[1].Data = size.ToString("D5");

                foreach (GDTEntry entry in _entries)
                    writer.Write(entry.ToString());

                writer.Close();
                return;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// Version 0 maps to "02.00"; every other value maps to "02.10".
        /// </summary>
        private string GetGDTVersionString(int version)
        {
            if (version == 0)
                return "02.00";
            return "02.10";
        }

        /// <summary>
        /// Uses the same 9-plus-data rule as GDTEntry.ToString: the SentenceID line with "6310"
        /// adds 13 and the length line with five digits adds 14.
        /// </summary>
        private int GetTotalSize()
        {
            int size = 0;
            foreach (GDTEntry entry in _entries)
            {
                size += 9 + entry.Data.Length;
            }
            return size;
        }

        private Encoding _encoding = Encoding.ASCII;

        /// <summary>
        /// Deletes the file named in the last Open call that got past the existence check; failures
        /// are ignored, and with no such call the existence check is false.
        /// </summary>
        internal void Delete()
        {
            try
            {
                if (File.Exists(_fileName))
                    File.Delete(_fileName);
            }
            catch { }
        }

    }
}
