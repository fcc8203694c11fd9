/*
 * Reads an event log file into scoring markers. After the header is read and its ID checked, each
 * record must be of type 34, the DQD_LOG_ID value, and yields one ten-second marker at its
 * timestamp plus the reader's offset. Markers are grouped by the record's fourth string into one
 * manual, time-zone-dependent scoring key per value, and every key is listed in a single revision.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using log4net;
using BraneRix.DataEngine.EVRALIXFileFormat;

internal sealed class EvralixScoringReader : IScoringReader
{
	private string filePath;
	
	private SignalType signalType;
	
	private System.TimeSpan timeOffset;
	
	private ILog logger = LogManager.GetLogger(typeof(EvralixScoringReader));
	
	public EvralixScoringReader(string path, SignalType type, TimeSpan offset)
	{
		filePath = path;
		signalType = type;
		timeOffset = offset;
	}
	
	System.Threading.Tasks.Task<ScoringLoadResults> IScoringReader.Load(System.Threading.CancellationToken cancellationToken)
	{
		ScoringLoadResults results = new ScoringLoadResults();
		FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		BinaryReader reader = new BinaryReader(fileStream);
		Dictionary<string, KeyToMarkers> keyToMarkers = new Dictionary<string, KeyToMarkers>();
		try
		{
			long index = 0;
			long length = reader.BaseStream.Length;
			EVRALIXFileHeader fileHeader = EvralixFileReader.ReadFileHeader(reader, ref index, false);
			if (fileHeader.ID != global::StringDecoder.LookUpString(2056493203))
			{
				throw new FileLoadException(global::StringDecoder.LookUpString(2056493611), filePath);
			}
			// The loop ends on index rather than on the stream, so every byte read must also be
			// added to index.
			while (index < length)
			{
				byte recordType = reader.ReadByte();
				if (recordType != 34)
				{
					throw new FileLoadException(global::StringDecoder.LookUpString(2056494021) + recordType.ToString(), filePath);
				}
				reader.ReadUInt32();
				reader.BaseStream.Seek(2L, SeekOrigin.Current);
				DateTime dateOnly = EVRALIXUtilities.TimeStampToDateTime(reader.ReadUInt32(), fileHeader.Version) + timeOffset;
				// Eleven bytes: the type byte, the skipped four-byte value, the two skipped bytes
				// and the four-byte timestamp.
				index += 11L;
				string eventString = EVRALIXUtilities.ReadString(reader, ref index);
				// The second and third strings are read only to move past them.
				EVRALIXUtilities.ReadString(reader, ref index);
				EVRALIXUtilities.ReadString(reader, ref index);
				string locID = EVRALIXUtilities.ReadString(reader, ref index);
				string technicianNote = EVRALIXUtilities.ReadString(reader, ref index);
				KeyToMarkers key = null;
				if (keyToMarkers.ContainsKey(locID))
				{
					key = keyToMarkers[locID];
				}
				else
				{
					ScoringKey scoringKey = new ScoringKey(global::StringDecoder.LookUpString(2056493156), global::StringDecoder.LookUpString(2056493156), ScoringType.Manual);
					scoringKey.IsTimezoneDependant = true;
					key = new KeyToMarkers(scoringKey);
					keyToMarkers.Add(locID, key);
				}
				MarkerType markerType = new MarkerType(global::StringDecoder.LookUpString(2056493156), eventString);
				// A non-empty note turns the marker into a technician note; the note text is
				// stored in the legacy notes property either way.
				if (!string.IsNullOrEmpty(technicianNote))
				{
					markerType = FullTypes.Technician.Note;
				}
				key.Markers.Add(new Marker(new Period(dateOnly, dateOnly + TimeSpan.FromSeconds(10.0)), markerType, signalType, new MarkerProperties(new[] { new MarkerProperty(MarkerProperties.LegacyNotesKey, technicianNote) })));
			}
		}
		catch (Exception exception)
		{
			logger.Error(global::StringDecoder.LookUpString(2056493972), exception);
			throw;
		}
		finally
		{
			fileStream.Close();
			reader.Close();
			List<ScoringKey> keys = new List<ScoringKey>();
			foreach (KeyToMarkers value in keyToMarkers.Values)
			{
				results.Add(value.Key, value.Markers);
				keys.Add(value.Key);
			}
			// The revision's timestamp is the time of loading, and it lists every key built from
			// the file.
			results.Revisions.Add(new Revision(ResourceStrings.GetTitleText(), 0, string.Empty, null, DateTime.Now, keys));
		}
		return System.Threading.Tasks.Task.FromResult(results);
	}
}
