/*
 * Represents one BioPac .acq recording found by the scanner and turns it into signals or a
 * recording template. The constructor registers the file, points at a "DAQ User Information.txt"
 * in the same folder and derives a recording ID. OnLoadSignals and GetRecordingTemplate both open
 * the file and try to parse the header first little-endian, then big-endian. They also read the
 * start time from the text file. OnLoadSignals then wraps the reader in a SignalReader handed to
 * one BioPacSignal per channel, while GetRecordingTemplate copies each channel's properties into a
 * ChannelTemplate.
 */
using System;
using System.IO;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.DataEngine.BioPacFileFormat
{
    public class BioPacScanResult : ScanResult
    {
        private readonly string _mainFilename;
        /// <summary>
        /// The path depends only on the directory, so every .acq file in one folder reads and
        /// writes the same text file and gets the same start time.
        /// </summary>
        private readonly string _cacheFileName = null;
        /// <summary>
        /// Date and time of the affected recording
        /// </summary>
        private DateTime _startTime = new DateTime( 2000, 1, 1, 0, 0, 0 );

        public BioPacScanResult(string filename, IRecordingStorage info) : base(info)
        {
            base.AddFile(filename);

            _mainFilename = filename;

            _cacheFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_mainFilename),
                                          "DAQ User Information.txt");

            // Must run after _mainFilename is set, because it reads that file's length.
            LoadInformation();     
        }

        /// <summary>
        /// Only fills RecID when the storage has none yet; a preset ID is kept, and _isInfoLoaded
        /// is then left untouched.
        /// </summary>
        private void LoadInformation()
        {
            // load info if needed
            if (string.IsNullOrEmpty(_recordingInfo.RecID))
            {
                // use file length as RecID
                long fileLength = 0;
                // A missing or unreadable file leaves the length at 0, so the ID ends in "(0)"
                // instead of construction failing.
                try
                {
                    FileInfo fi = new FileInfo(_mainFilename);
                    fileLength = fi.Length;
                }
                catch
                {
                }

                // Example: a recording named Rat1 in a 4096-byte file gives BioPac(Rat1)(1000),
                // since the length is written in hexadecimal.
                _recordingInfo.RecID = "BioPac(" + Info.Storage.RecordingName + ")(" +
                                       fileLength.ToString("X") + ")";

                _isInfoLoaded = true;
            }
        }

		protected override string Type { get { return "CAED4706-56F3-11D4-9EAC-00001C22C5FB"; } }

        public override bool IsFolderBased
        {
            get
            {
                return true;
            }
        }

        protected override void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
            // The base handling runs before any channel of this file is added.
            base.OnLoadSignals(ref scorings, ref signals);

            if (!String.IsNullOrEmpty(_mainFilename))
            {
                bool bBigEndian = false;

                BinaryReader reader = FileReader.GetFileReader(_mainFilename);

                // The first attempt assumes little-endian layout; a null result means the header
                // did not parse that way.
                FileHeader layout_reader = FileParser.ReadHeader(reader, false);

                // Runs before the retry; it touches only the text file, so the binary stream
                // position is not affected.
                ReadUserInformation();

                // if failed, then retry with a BigEndian reader 
                if (layout_reader == null)
                {
                    // The failed attempt has advanced the stream, so it is rewound to byte 0
                    // before the big-endian reader reads the header again on the same stream.
                    reader.BaseStream.Seek(0,SeekOrigin.Begin);
                    reader = new EndianBinaryReader(new BigEndianBitConverter(), reader.BaseStream);

                    layout_reader = FileParser.ReadHeader(reader, true);

                    // Passed to SignalReader so the sample data is decoded in the same byte order
                    // as the header.
                    bBigEndian = true;
                }

                // If neither byte order yields a header, no signals are added.
                if (layout_reader != null)
                {
                    // One SignalReader serves every channel, so all the signals created from it
                    // share it.
                    SignalReader provider = new SignalReader(layout_reader, reader, bBigEndian);
                    LoadSignals(provider, signals);
                }
            }
        }

         /// <summary>
         /// It may not be present.
         /// </summary>
         private void ReadUserInformation()
         {
             // Comment lines are skipped, and each other line that parses as a compact ISO date
             // replaces _startTime, so the last such line wins. Lines that parse to
             // DateTime.MinValue are ignored.
             if (File.Exists(_cacheFileName))
             {
                 using (StreamReader reader = File.OpenText(_cacheFileName))
                 {
                     while (reader.Peek() >= 0)
                     {
                         string line = reader.ReadLine();

                         // ignore comment lines
                         if (line.StartsWith(XMLData.COMMENT))
                         {
                             continue;
                         }

                         // recording start time
                         DateTime dt = line.CompactISOAsDateTime();
                         if (dt != DateTime.MinValue)
                         {
                             _startTime = dt;
                             continue;
                         }
                     }
                 }
            }
            else
            {
                // create info file for next time
                try
                {

                    // When the file is absent, it is written with the localized header lines and
                    // the current _startTime so that later runs find it. A write failure leaves
                    // the start time as it was.
                    using (StreamWriter writer = File.CreateText(_cacheFileName))
                    {
                        writer.WriteLine(ResourceStrings.GetMessage05());
                        writer.WriteLine(ResourceStrings.GetMessage10());
                        writer.WriteLine(ResourceStrings.GetMessage08());
                        writer.WriteLine(ResourceStrings.GetMessage04());
                        writer.WriteLine(ResourceStrings.GetMessage06());
                        writer.WriteLine(ResourceStrings.GetMessage07());
                        writer.WriteLine(ResourceStrings.GetMessage09());
                        writer.WriteLine(_startTime.ToCompactISOString(false));
                    }
                }
                catch
                {
                    // ignore saving errors
                }
            }
        }

        private void LoadSignals(SignalReader provider, ISignals signals)
        {
            BioPacSignal s;

            foreach (ChannelInfo physiology in provider.GetHeader().Channels)
            {
                s = new BioPacSignal(physiology, provider, _startTime);

                signals.Add(s);
            }
        }

        #region IFileFormat Members
        public override bool IsNativeFormat { get { return false; } }

        public override Version Version
        {
            get
            {
                return new System.Version( 2, 0, 0 );
            }
        }

        /// <summary>
        /// Returns null when there is no filename, when neither byte order yields a header, or when
        /// any step throws, because all exceptions are swallowed.
        /// </summary>
        public override RecordingTemplate GetRecordingTemplate()
        {
            // At this point, we have to obtain information from main signal file and from channel headers
            ChannelTemplate t;
            RecordingTemplate template = null;

            if (!String.IsNullOrEmpty(_mainFilename))
            {
                BinaryReader reader = null;
                try
                {
                    reader = FileReader.GetFileReader(_mainFilename);

                    FileHeader layout_reader = FileParser.ReadHeader(reader, false);

                    ReadUserInformation();

                    // if failed, then retry with a BigEndian reader 
                    if (layout_reader == null)
                    {
                        reader.BaseStream.Seek(0, SeekOrigin.Begin);
                        reader = new EndianBinaryReader(new BigEndianBitConverter(), reader.BaseStream);

                        layout_reader = FileParser.ReadHeader(reader, true);
                    }

                    if (layout_reader != null)
                    {
                        template = new RecordingTemplate();

                        template.Name = "BioPac File Format";
                        template.RecordingID = "CAED4706-56F3-11D4-9EAC-00001C22C5FB";
                        foreach (ChannelInfo physiology in layout_reader.Channels)
                        {
                            t = new ChannelTemplate();
                            t.ChannelNumber = physiology.Kind;
                            t.Format = GetFormat(physiology);
                            t.Label = physiology.Name;
                            t.Type = SignalType.Parse(physiology.Name);
                            t.Offset = physiology.Offset;
                            t.Scale = physiology.Scale;
                            // output sampling rate
                            t.SamplingRate = 1.0 / (layout_reader.TimeStep * 0.001 *
                                                   physiology.Repeat);
                            t.Unit = physiology.Unit;
                            template.Channels.Add(t);
                        }
                    }
                }
                catch
                {
                    // ignore
                }
                finally
                {
                	// Closes whichever reader is current; after a big-endian retry, that is the
                	// wrapper over the same stream.
                	if (reader != null)
                	{
                		reader.Close();
                	}
                }
            }

            return template;
        }

        /// <summary>
        /// Step 1 maps element sizes 4 and 8 to Float and Double, and Step 2 maps sizes 1, 4 and 8
        /// to Byte, Int32 and Int64. Every other combination, such as Step 2 with size 2, stays
        /// Int16.
        /// </summary>
        private DataFormat GetFormat(ChannelInfo physiology)
        {
            DataFormat format = DataFormat.Int16;

            if (physiology.Step == 1 /* IEEE float */ )
            {
                if (physiology.ElementSize == 4)
                {
                    format = DataFormat.Float;
                }
                else if (physiology.ElementSize == 8)
                {
                    format = DataFormat.Double;
                }
            }
            else if (physiology.Step == 2 /* signed integer */ )
            {
                if (physiology.ElementSize == 1)
                {
                    format = DataFormat.Byte;
                }
                else if (physiology.ElementSize == 4)
                {
                    format = DataFormat.Int32;
                }
                else if (physiology.ElementSize == 8)
                {
                    format = DataFormat.Int64;
                }
            }
            return format;
        }

        #endregion
    }
}
