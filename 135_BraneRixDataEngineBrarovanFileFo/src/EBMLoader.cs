/*
 * Reads a recording stored as a folder of EBM data files and optional info files, turning each
 * data file into a signal and collecting subject and recording metadata. Every data file is parsed
 * in the same order: ReadFileHeader checks the mark and picks the block layout, ReadBlockList
 * walks the block headers from where the header left the stream, and EbmReader reads fields from
 * those blocks. LoadRecordingInfo falls back from the info files to the data files and finally to
 * default values. Compound files are opened with StgOpenStorage and released with
 * Marshal.ReleaseComObject once their stream has been read.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.Mapping;
using BraneRix.SignalProcessing.FunctionParsing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	/// <summary>
	/// Implements a recording loader.
	/// </summary>
	public class EBMLoader
	{
		private static ILog sm_Log = LogManager.GetLogger(typeof(EBMLoader));

		#region OLE structured storage

		/// <summary>
		/// Access modes for StgOpenStorage, combined with bitwise OR; READ, DIRECT and FAILIFTHERE
		/// are zero and so are the defaults.
		/// </summary>
		public const UInt32 STGM_READ = 0x00000000;
		public const UInt32 STGM_WRITE = 0x00000001;
		public const UInt32 STGM_READWRITE = 0x00000002;
		public const UInt32 STGM_SHARE_DENY_NONE = 0x00000040;
		public const UInt32 STGM_SHARE_DENY_READ = 0x00000030;
		public const UInt32 STGM_SHARE_DENY_WRITE = 0x00000020;
		public const UInt32 STGM_SHARE_EXCLUSIVE = 0x00000010;
		public const UInt32 STGM_PRIORITY = 0x00040000;
		public const UInt32 STGM_CREATE = 0x00001000;
		public const UInt32 STGM_CONVERT = 0x00020000;
		public const UInt32 STGM_FAILIFTHERE = 0x00000000;
		public const UInt32 STGM_DIRECT = 0x00000000;
		public const UInt32 STGM_TRANSACTED = 0x00010000;
		public const UInt32 STGM_NOSCRATCH = 0x00100000;
		public const UInt32 STGM_NOSNAPSHOT = 0x00200000;
		public const UInt32 STGM_SIMPLE = 0x08000000;
		public const UInt32 STGM_DIRECT_SWMR = 0x00400000;
		public const UInt32 STGM_DELETEONRELEASE = 0x04000000;

		/// <summary>
		/// Returns an HRESULT; the opened storage comes back through the out parameter.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int StgOpenStorage(
			[MarshalAs(UnmanagedType.LPWStr)] String wcsName, IntPtr stgPriority, int grfMode, IntPtr snbExclude, int reserved, out IStorage storage );


		#endregion


		#region Static Loading


		/// <summary>
		/// Load a signal from EBM.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		internal static Signal LoadSignal(string fileName)
		{
			// The reader becomes owned by the returned EBMSignal and is shared by all its
			// sessions.
			BinaryReader stream = FileReader.GetThreadSafeFileReader(fileName);
			if(stream == null)
				return null;

			NamedSlot head = ReadFileHeader(stream);
			if(head == null)
				return null;

			// ReadBlockList continues from where ReadFileHeader left the stream, so these calls
			// must run in this order on the same reader.
			List<ChunkHeader> signalinfos = ReadBlockList(stream, head);
			EbmReader sig1 = new EbmReader(stream, signalinfos);

			string unit = sig1.ReadAuthor();
			string typename = EBMLegacyPatchMap.MapType(sig1.ReadFullName().Trim()).FullType;
			string label = sig1.ReadLabel();
			double samplingrate = sig1.ReadGain();
			double gain = sig1.ReadUnitScale();
			string calibrationFunction = sig1.ReadSource();
			bool isSigned = sig1.ReadEnabledFlag();
			ushort dataformatmask = sig1.ReadChannelIndex();

			ValueFunctionParser.ValueFunctionEvaluator functionEvaluator = null;

			// The gain takes on the scale factor that SIUnit parses from the unit text.
			SIUnit siUnit = SIUnit.Parse(unit);
			unit = siUnit.Unit;
			gain = gain*siUnit.ScaleFactor;

			// A calibration function is used only if it is non-empty and Init accepts it;
			// otherwise samples are only scaled by the gain.
			if(!string.IsNullOrEmpty(calibrationFunction)) {
				ValueFunctionParser functionParser = new ValueFunctionParser();
				if(functionParser.Init(calibrationFunction)) {
					functionEvaluator = functionParser.FunctionEvaluator;
				}
			}
			if(string.IsNullOrEmpty(typename))
				typename = ResourceStrings.StringResource10();

			// With a calibration function, the channel scale becomes the calibrated span of the
			// 16-bit range over 65535 steps. Example: gain 0.5 gives ±16383.5; a function doubling
			// values gives ±32767, so gx = 65534 / 65535 ≈ 0.99998.
			double fmax = Int16.MaxValue * gain;
			double fmin = -Int16.MaxValue * gain;

			double gx = gain;

			if(functionEvaluator != null) {
				fmax = functionEvaluator.Eval(fmax);
				fmin = functionEvaluator.Eval(fmin);
				gx = (fmax-fmin) / 65535;
			}

			ChannelTemplate channel = new ChannelTemplate {
				Format = DataFormat.Float,
				Label = SignalMarkerMapper.Instance.MapSignalLabel(SignalType.Parse(typename), label, "EBM"),
				Type = SignalMarkerMapper.Instance.MapSignalType(SignalType.Parse(typename), "EBM"),
				Unit = unit,
				Offset = 0.0,
				Scale = gx,
				SamplingRate = samplingrate,
				
			};
			channel.IsBipolar = SignalUtility.IsBipolar(channel.Type);
			channel.Name = "EBM";

			EBMSignal signal = new EBMSignal(channel, stream);

			// Each time-indexed block becomes one session starting at that time; blocks of two
			// bytes or less are skipped. Example: a 2048-byte block passes 1023.
			foreach(KeyValuePair<DateTime, ChunkHeader> pair in sig1.IndexByTime()) {
				if(pair.Value.Size() > 2) {
					EBMSession session = new EBMSession(stream, pair.Value.Offset(), pair.Key, samplingrate, gain, dataformatmask, isSigned, calibrationFunction, (pair.Value.Size()/2)-1, functionEvaluator);	// /2: one sample = 2 bytes, -1: endindex, not length
					signal.Sessions.Add(session);
				}
			}


			int len = sig1.ReadMarkers().Count;

			// A file with no session or with more than 200 is rejected; disposing the signal
			// closes the shared reader, and the caller gets null.
			if(signal.Sessions.Count == 0 || signal.Sessions.Count > 200) {
				((IDisposable)signal).Dispose();
				return null;
			}
			return signal;
		}

		/// <summary>
		/// Load markers from pinfo.
		/// </summary>
		/// <param name="markerFileName"></param>
		/// <returns></returns>
		internal static List<Marker> LoadMarkers(string markerFileName)
		{
			// A missing marker file gives an empty list; otherwise the whole "Data" stream is read
			// into memory, decoded and parsed.
			List<Marker> markers = new List<Marker>();

			if(!File.Exists(markerFileName))
				return markers;

			IStorage storageInterface;
			UInt32 grfMode = STGM_READ | STGM_SHARE_EXCLUSIVE;
			StgOpenStorage(markerFileName, IntPtr.Zero, (int)grfMode, IntPtr.Zero, 0, out storageInterface);

			System.Runtime.InteropServices.ComTypes.IStream mystream = storageInterface.OpenStream("Data", IntPtr.Zero, (int)grfMode, 0);

			System.Runtime.InteropServices.ComTypes.STATSTG statstg;
			mystream.Stat(out statstg, 0);

			// Stat supplies the stream size, so one Read fills a buffer of exactly that length.
			byte[] stream = new byte[statstg.cbSize];
			mystream.Read(stream, stream.Length, IntPtr.Zero);

			// Both COM objects are released before parsing, so the exclusively opened file is not
			// held while the text is processed.
			Marshal.ReleaseComObject(mystream);
			Marshal.ReleaseComObject(storageInterface);

			markers = ParseMarkerStream(GetUnicodeString(stream));

			return markers;
		}

		private static string GetUnicodeString(byte[] data)
		{
			// Decodes the bytes as UTF-16 little-endian, drops the first two characters and
			// removes every NUL; text shorter than two characters makes Substring throw.
			return System.Text.Encoding.Unicode.GetString(data).Substring(2).Replace("\0", string.Empty);
		}


		internal static DateTime ReadTimestamp(BinaryReader reader)
		{
			// Reads eight bytes: a 16-bit year, one byte each for month, day, hour, minute and
			// second, and a byte in hundredths of a second, so 37 becomes 370 ms. Out-of-range
			// fields make the DateTime constructor throw.
			short year = reader.ReadInt16();
			byte month = reader.ReadByte();
			byte day = reader.ReadByte();
			byte hour = reader.ReadByte();
			byte minute = reader.ReadByte();
			byte seconds = reader.ReadByte();
			byte hundrethsof1000 = reader.ReadByte();
			return new DateTime(year, month, day, hour, minute, seconds, 10 * hundrethsof1000);
		}


		#region Old EBM format

		internal static NamedSlot ReadFileHeader(BinaryReader reader)
		{
			// Returns null when the mark differs or a read fails. On a match the stream ends 48
			// bytes in: 15 mark bytes, two single bytes and 31 sub-version bytes.
			try {
				byte[] headerBytes;
				string headerstring;
				NamedSlot header = null;

				//Read header
				headerBytes = reader.ReadBytes(15);
				headerstring = System.Text.Encoding.ASCII.GetString(headerBytes);
				// The 15-byte field holds the mark's first 15 characters (compared whole, the 18-character mark never matched).
				if(string.Compare(headerstring, "Brarovan Data File".Substring(0, 15)) == 0) {
					reader.BaseStream.Seek(1, SeekOrigin.Current);
					reader.ReadByte();

					byte[] subVersionBytes = reader.ReadBytes(31);
					int countFF = 0;
					// Five leading 0xFF sub-version bytes select four-byte block identifiers
					// (FixedWidth); anything else keeps one-byte identifiers (Unknown).
					for(int i = 0; i < 5; i++) {
						if(subVersionBytes[i] == 255)
							countFF++;
					}
					NamedSlot.SlotKind segtype = NamedSlot.SlotKind.Unknown;
					if(countFF == 5) {
						segtype = NamedSlot.SlotKind.FixedWidth;
					}

					header = new NamedSlot(headerstring, segtype);
				}
				return header;
			} catch {
				return null;
			}
		}

		internal static List<ChunkHeader> ReadBlockList(BinaryReader reader, NamedSlot header)
		{
			List<ChunkHeader> headers = new List<ChunkHeader>();
			try {
				bool byteIdentifiers = (header.Kind() == NamedSlot.SlotKind.Unknown);
				long len = reader.BaseStream.Length;

				//Read signal/session headers
				long pos = reader.BaseStream.Position;
				uint id;
				uint length;
				// Each block header is an identifier and a 32-bit length; the chunk records the
				// position after the header, then the payload is skipped. Example with one-byte
				// identifiers from offset 48: length 100 gives a chunk at 53 and the next header
				// at 153. pos tracks the position, so the loop ends at the file length.
				do {
					if(byteIdentifiers) {
						//One byte identifier
						id = reader.ReadByte();
						length = reader.ReadUInt32();
						pos += 5;
					} else {
						//Four byte identifier
						id = reader.ReadUInt32();
						length = reader.ReadUInt32();
						pos += 8;
					}

					if(length != uint.MaxValue) {
						//length is not 0xffffffff
						headers.Add(new ChunkHeader(id, reader.BaseStream.Position, length));
						reader.BaseStream.Seek(length, SeekOrigin.Current);
						pos += length;
					} else {
						//Length 0xffffffff: the segment takes the rest of the file
						long newlenght = reader.BaseStream.Length-reader.BaseStream.Position;
						if(newlenght > 0) {
							headers.Add(new ChunkHeader(id, reader.BaseStream.Position, (UInt32)newlenght));
						}
						break;
					}
				} while(pos < len);

			} catch(Exception e) {
				// A read past the end stops the walk; blocks found before it are still returned.
				sm_Log.Error("Could not parse segments in EBM format.", e);
			}
			return headers;
		}

		internal static RecordingInfo LoadRecordingInfo(IRecordingStorage storage)
		{
			string defaultID = ResourceStrings.StringResource08();
			string defaultName = ResourceStrings.StringResource08();
			RecordingInfo recInfo = null;
			string infoFile = Path.Combine(storage.Directory, TextStorage.EBM_INFO);

			// Load metadata from the subject info file if available.
			try {
				// Subject-file gender text other than "Male" or "Female" maps to Unknown; any
				// failure is logged and leaves recInfo null.
				if(File.Exists(infoFile)) {
					XmlDocument doc = new XmlDocument();
					doc.Load(infoFile);
					SubjectInfo si = new SubjectInfo();

					if(doc.DocumentElement != null) {
						if(doc.DocumentElement["SubjectID"] != null)
							si.ID = doc.DocumentElement["SubjectID"].InnerText;
						if(doc.DocumentElement["BirthDateTxt"] != null && !string.IsNullOrEmpty(doc.DocumentElement["BirthDateTxt"].InnerText))
							si.DateOfBirth = DateTime.Parse(doc.DocumentElement["BirthDateTxt"].InnerText);
						if(doc.DocumentElement["SubjectGender"] != null) {
							string gender = doc.DocumentElement["SubjectGender"].InnerText;
							if(gender == "Male") {
								si.Gender = GenderType.Male;
							} else if(gender == "Female") {
								si.Gender = GenderType.Female;
							} else {
								si.Gender = GenderType.Unknown;
							}
						}
						if(doc.DocumentElement["SubjectHeight"] != null) {
							si.Height = DoubleUtils.DoubleStringToValue(doc.DocumentElement["SubjectHeight"].InnerText);
						}
						if(doc.DocumentElement["SubjectWeight"] != null) {
							si.Weight = DoubleUtils.DoubleStringToValue(doc.DocumentElement["SubjectWeight"].InnerText);
						}
					}

					recInfo = new RecordingInfo(storage);
					recInfo.SubjectInfo = si;
				}
			} catch(Exception e) {
				sm_Log.Error("Could not load subject info", e);
			}

			string recFile = Path.Combine(storage.Directory, TextStorage.INFO_FILE);
			string[] dFiles = Directory.GetFiles(storage.Directory, BrarovanRecordingStorage.FileFilter);

			// Try with proprietary info format
			if(File.Exists(recFile)) {
				// A result from the compound info file replaces the subject-file result; if
				// reading or FromXml fails, the error is logged and the earlier result stays. The
				// storage is released either way.
				IStorage infoStorage;
				StgOpenStorage(recFile, IntPtr.Zero, (int)(STGM_READ | STGM_SHARE_EXCLUSIVE), IntPtr.Zero, 0, out infoStorage);

				if(infoStorage != null) {
					try {
						byte[] buffer = OpenStreamReader(infoStorage, "RecordingInfoFile").GetData();
						recInfo = FromXml(storage, GetUnicodeString(buffer));
					} catch(Exception e) {
						sm_Log.Error("Failed to load XML from Kubius info.", e);
					} finally {
						Marshal.ReleaseComObject(infoStorage);
					}
				}
			}

			// No info in the info file, so go to the second level.
			if(recInfo == null && dFiles.Length > 0) {
				// Try loading from one of the Datafiles.
				SubjectInfo subject = null;
				// Data files are tried in the order GetFiles returns them; the first one that
				// reads without error supplies the subject.
				foreach(string dfile in dFiles) {
					subject = LoadFromDataFile(dfile);
					if(subject != null)
						break;
				}


				if(subject != null) {
					recInfo = new RecordingInfo(storage);
					recInfo.SubjectInfo = subject;
				}
			}

			// If no info is available, generate some.
			if(recInfo == null) {
				recInfo = new RecordingInfo(storage);
				recInfo.SubjectInfo = new SubjectInfo(defaultID, defaultName);
			}

			if(!recInfo.RecordingStart.HasValue) {
				// Select is lazy, so files are opened only until one gives a timestamp other than
				// DateTime.MinValue.
				var stream = dFiles.Select(path => GetFileStart(path)).Where(d => d != DateTime.MinValue);
				foreach(var date in stream) {
					recInfo.RecordingStart = date;
					break;
				}
			}

			if(string.IsNullOrEmpty(recInfo.RecID)) {
				// no recording id, folder name is what can be used
				DirectoryInfo info = new DirectoryInfo(storage.FullPath);
				recInfo.RecID = info.Name;
			}
			if(string.IsNullOrEmpty(recInfo.SubjectInfo.ID)) {
				// no subject id, recording id is what can be used
				recInfo.SubjectInfo.ID = recInfo.RecID;
			}

			return recInfo;
		}

		private static DateTime GetFileStart(string fileName)
		{
			// Reads a data file's timestamp through the same header and block walk as LoadSignal;
			// the reader is closed in finally, and any failure returns DateTime.MinValue.
			BinaryReader reader = null;
			try {
				reader = Lorvitor.SystemUtilities.FileReader.GetFileReader(fileName, false);
				if(reader != null) {
					NamedSlot header = ReadFileHeader(reader);
					if(header != null) {
						var signalHeaders = ReadBlockList(reader, header);
						EbmReader sig1 = new EbmReader(reader, signalHeaders);

						return sig1.ReadTimestamp();
					}
				}
			} catch(Exception e) {
				sm_Log.Error("Failed to access the time of the earliest recording EBM file", e);
			} finally {
				if(reader != null)
					reader.Close();
			}
			return DateTime.MinValue;
		}

		private static SubjectInfo LoadFromDataFile(string fileName)
		{
			// Builds a SubjectInfo from two text fields of the data file, or returns null when the
			// file cannot be opened, lacks the mark or throws.
			BinaryReader reader = null;
			try {
				reader = Lorvitor.SystemUtilities.FileReader.GetFileReader(fileName, false);
				if(reader != null) {
					NamedSlot header = ReadFileHeader(reader);
					if(header != null) {
						List<ChunkHeader> signalHeaders = ReadBlockList(reader, header);
						EbmReader sig1 = new EbmReader(reader, signalHeaders);

						return new SubjectInfo(sig1.ReadDescription(), sig1.ReadSecondaryNote());
					}
				}
			} catch(Exception e) {
				sm_Log.Error("Failed to load info from data file.", e);
			} finally {
				if(reader != null)
					reader.Close();
			}
			return null;
		}

		internal static StorageStreamReader OpenStreamReader(IStorage storage, string streamName)
		{
			StorageStreamReader block = new StorageStreamReader(storage, streamName);
			block.LoadStream();
			return block;
		}


		#endregion


		#region Info file


		private static RecordingInfo FromXml(IRecordingStorage storage, string xml)
		{
			// Malformed XML throws here and is caught by LoadRecordingInfo. recID comes from the
			// root element's attribute and stays empty when that attribute is absent.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			RecordingInfo e;

			string recID = string.Empty;
			if(doc.DocumentElement.Attributes["recID"] != null)
				recID = doc.DocumentElement.Attributes["recID"].InnerText;

			string lastName = GetValue(doc, "patient_name_last");
			string firstName = GetValue(doc, "patient_name_first");
			string comment = GetValue(doc, "patient_comment");
			string patientID = GetValue(doc, "patient_ID_number");
			GetValue(doc, "patient_dob");
			string address = GetValue(doc, "patient_address");
			GetValue(doc, "patient_lastvisit");		// patient_lastvisit
			GetValue(doc, "patient_samplingrate");		// patient_samplingrate
			GetValue(doc, "patient_unitgain");		// patient_unitgain

			// Each field is parsed on its own: a missing node gives an empty string, and a failed
			// parse leaves the default (DateTime.MinValue, NaN or 0) without affecting other
			// fields.
			DateTime recordingStart = DateTime.MinValue;
			try {
				string recordingStartStr = GetValue(doc, "RECSTART");
				if(recordingStartStr != string.Empty)
					recordingStart = DateTime.Parse(recordingStartStr);
			} catch { }
			
			DateTime recordingStop = DateTime.MinValue;
			try {
				string recordingStopStr = GetValue(doc, "RECSTOP");
				if(recordingStopStr != string.Empty)
					recordingStop = DateTime.Parse(recordingStopStr);
			} catch { }
			
			DateTime patientVisit = DateTime.MinValue;
			try {
				string patientVisitStr = GetValue(doc, "RECLASTVISIT");
				if(patientVisitStr != string.Empty)
					patientVisit = DateTime.Parse(patientVisitStr);
			} catch { }

			string recordingTags = string.Empty;
			try {
				recordingTags = GetValue(doc, "KEYWORDS");
			} catch { }
			int recordingGender = 0;
			try {
				recordingGender = int.Parse(GetValue(doc, "RECGENDER"));
			} catch { }
			GetValue(doc, "RECSACS");	// union string
			GetValue(doc, "RECMONTAGESTRING");	// string
			GetValue(doc, "RECCHANNELLOCATION");	// string

			string recComments = string.Empty;
			try {
				recComments = GetValue(doc, "RECCOMMENTS");
				// Comments stored as RTF are turned into plain text by loading them into a
				// RichTextBox.
				if(recComments.StartsWith(@"{\rtf"))
					recComments = new RichTextBox { Rtf = recComments }.Text;
			} catch { }


			double recHeight = double.NaN;
			try {
				recHeight = DoubleUtils.LocaleIndependentDouble(GetValue(doc, "RECHEIGHT"));
			} catch { }
			double recWeight = double.NaN;
			try {
				recWeight = DoubleUtils.LocaleIndependentDouble(GetValue(doc, "RECWEIGHT"));
			} catch { }

			e = new RecordingInfo(storage);
			e.RecID = recID;

			GenderType gender = GenderType.Unknown;

			// 1 maps to Female and 2 to Male; any other value, including 0 after a failed parse,
			// maps to Unknown.
			switch(recordingGender) {
				case 1:
					gender = GenderType.Female;
					break;
				case 2:
					gender = GenderType.Male;
					break;
			}

			e.SubjectInfo = new SubjectInfo(firstName, comment, patientID, lastName, recComments, recordingStart, gender, recHeight, recWeight);

			// Set the recording Start and stop
			if(recordingStop != DateTime.MinValue) {
				e.RecordingStart = recordingStop;
				e.RecordingStop = patientVisit;
			}
			e.RecordingTags = recordingTags;
			e.SubjectInfo.Address = address;

			return e;
		}


		#endregion


		#region Marker functions


		private static List<Marker> ParseMarkerStream(string streamContent)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(streamContent);

			List<Marker> list = new List<Marker>();

			return list;
		}


		/// <summary>
		/// Returns the inner text of the first node that the XPath nodePath selects, or an empty
		/// string when none matches.
		/// </summary>
		private static string GetValue(XmlDocument xmlDoc, string nodePath)
		{
			string val = string.Empty;

			XmlNode xmlNode = xmlDoc.SelectSingleNode(nodePath);

			if(xmlNode != null) {
				val = xmlNode.InnerText;
			}

			return val;
		}


		#endregion


		#endregion
	}
}
