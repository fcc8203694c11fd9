/*
 * Reads tech notes text line by line and turns each line of the form epoch,offset|text into a
 * four-second Marker on the EKG channel, starting 30 seconds per epoch plus the offset after
 * recordingStart. The marker type is mapped from the text after the first dash, and the stored
 * note is the text after the first colon. Lines that do not fit the pattern are skipped, and an
 * exception is logged and returns the markers gathered so far.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.Mapping;
using System;
using System.Collections.Generic;
using System.IO;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
  public static class TechNotesLoader
  {
    private static readonly ILog logger = LogManager.GetLogger(typeof(TechNotesLoader));

    public static List<Marker> LoadTechnotes(string technotesFileContent, DateTime recordingStart)
    {
      List<Marker> ret = new List<Marker>();
      if (string.IsNullOrEmpty(technotesFileContent))
      {
        return ret;
      }
      try
      {
        using (StringReader reader = new StringReader(technotesFileContent))
        {
          string line;
          while ((line = reader.ReadLine()) != null)
          {
            // ParseLine returns null for malformed lines, so one bad line does not stop the rest.
            Marker note = ParseLine(line, recordingStart);
            if (note != null)
            {
              ret.Add(note);
            }
          }
        }
      }
      catch (Exception ex)
      {
        logger.Error("Failed to load technotes", ex);
      }
      return ret;
    }

    private static Marker ParseLine(string line, DateTime recordingStart)
    {
      // A line needs exactly one bar, for example 12,5|Tech - Lights off: asleep gives a marker at
      // 365 seconds whose note is asleep.
      string[] splitLine = line.Split('|');
      if (splitLine.Length == 2)
      {
        Period period = CreateTimePeriod(splitLine[0], recordingStart);
        // CreateTimePeriod signals failure by returning the Period.Empty instance itself, so an
        // identity check is enough.
        if (object.ReferenceEquals(period, Period.Empty) == false)
        {
          string noteString = splitLine[1];
          var markerType = ParseType(noteString);
          var m = new Marker(period, markerType, SignalTypes.EKG, null);
          string note = ParseNote(noteString);
          m.Properties.Add(MarkerProperty.CreateNotes(note));
          return m;
        }
      }
      return null;
    }

    private static string ParseNote(string noteString)
    {
      // Without a colon the whole trimmed text becomes the note.
      int locationOfColon = noteString.IndexOf(":");
      if (locationOfColon > -1)
      {
        return noteString.Substring(locationOfColon + 1).Trim();
      }
      else
      {
        return noteString.Trim();
      }
    }
    
    private static MarkerType ParseType(string noteString)
    {
      // Only text after the first dash is sent to the mapper; without a dash the type is a plain
      // technician note.
      int spaceIndex = noteString.IndexOf('-');
      if (spaceIndex > -1)
      {
        string note = noteString.Substring(spaceIndex + 1).Trim();
        // Falls back to the technician note type when the mapper finds no match.
        return SignalMarkerMapper.Instance.MapTextToMarkerType("Unsorted", note) ?? FullTypes.Technician.Note;
      }

      return FullTypes.Technician.Note;
    }

    private static Period CreateTimePeriod(string twoNumbers, DateTime recordingStart)
    {
      string[] numbers = twoNumbers.Split(',');
      ushort epoch;
      int offset;
      // The epoch must fit an unsigned 16-bit value, 0 to 65535, and the offset must be an
      // integer, or the line is skipped.
      if (numbers.Length == 2 && ushort.TryParse(numbers[0], out epoch) && int.TryParse(numbers[1], out offset))
      {
        // Every tech note marker lasts four seconds.
        return SomnoStarUtils.CreatePeriod(recordingStart, epoch, offset, TimeSpan.FromSeconds(4));
      }

      return Period.Empty;
    }
  }
}
