/*
 * Scans a RIFF file for a chunk tagged with the four-character code "PMX " and keeps its payload,
 * decoded as UTF-8, in XMPData. ParseFile walks each segment through RiffParser and passes
 * ProcessChunk and ProcessList as callbacks, so a nested list recurses through ProcessList back
 * into the same two handlers.
 */
using log4net;
using System;
using System.Text;

namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    public class XMPRiffParser
    {
        static ILog logger = LogManager.GetLogger(typeof(XMPRiffParser));
        public static readonly int ckidAVI_PMX = RiffParser.ToFourCC("PMX ");
        public XMPRiffParser() { }
        string xmpData;
        /// <summary>
        /// Stays null until a matching chunk is read; if several chunks match, the last one read
        /// wins.
        /// </summary>
        public string XMPData { get { return xmpData; } set { xmpData = value; } }

        public void ParseFile(string filename)
        {
            // create the FORM parser and open the file
            RiffParser riff_parser = new RiffParser();

            // outer try block
            try
            {
                riff_parser.OpenFile(filename);
                foreach (RiffSegment ps in riff_parser.Segments)
                {
                    int segLength = ps.DataSize;
                    // A segment that cannot be initialized ends the scan of all remaining
                    // segments, not just this one.
                    if (!riff_parser.InitializeSegment(ps))
                    {
                        break;
                    }

                    // create delegates for the chunk and list processors
                    RiffParser.ProcessChunkElement pce = new RiffParser.ProcessChunkElement(ProcessChunk);
                    RiffParser.ProcessListElement pre = new RiffParser.ProcessListElement(ProcessList);

                    // process the entire file
                    while (segLength > 0)
                    {
                        // ReadElement takes the remaining length by reference and calls back into
                        // ProcessChunk or ProcessList; the loop ends when that length reaches zero
                        // or a read fails.
                        if (!riff_parser.ReadElement(ref segLength, pce, pre))
                        {
                            break;
                        }
                    }
                }

                riff_parser.CloseFile();
                Console.WriteLine();
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so callers see only whatever XMPData held
                // before the failure.
                logger.Error("Failed to parse data file for XMP", ex);
            }
        }

        public void ProcessList(RiffParser rp, int FourCC, int length)
        {
            RiffParser.ProcessChunkElement pce = new RiffParser.ProcessChunkElement(ProcessChunk);
            RiffParser.ProcessListElement pre = new RiffParser.ProcessListElement(ProcessList);

            // inner try block
            try
            {
                while (length > 0)
                {
                    if (!rp.ReadElement(ref length, pce, pre))
                    {
                        break;
                    }
                }
            }
            catch (Exception l)
            {
                logger.Error("Failed to read element", l);
            }
        }

        public void ProcessChunk(RiffParser rp, int FourCC, int length, int paddedLength)
        {
            // Do not process anything but the targeted fourcc
            if (FourCC == ckidAVI_PMX)
            {
                byte[] buf = new byte[length];

                // read the XMP data of the chunk
                rp.ReadData(buf, 0, length);
                XMPData = Encoding.UTF8.GetString(buf);
            }

            // Called for every chunk, whether or not its data was read above.
            rp.SkipData(paddedLength);
        }
    }
}
