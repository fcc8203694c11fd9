/*
 * Holds a sticky note as immutable values and converts it to and from a Marker. Text, bounds and
 * the two audit entries travel as string marker properties keyed "notes", "bounds", "createdby"
 * and "lastedit", and the audit entries are encoded as "user;ticks".
 */
using System;

namespace Lorvitor.ComponentModel {
  public class StickyNote {
    public string ID { get; }
    public string Text { get; }
    public string Location { get; }
    public string Type { get; }
    public Period Period { get; }
    public string BoundsString { get; }
    public string CreatedBy { get; }
    public DateTime CreatedAt { get; }
    public string EditedBy { get; }
    public DateTime EditedAt { get; }

    public StickyNote(string id, string text, string location, string type, Period period, string boundsString,
                      string createdBy, DateTime createdAt, string editedBy, DateTime editedAt) {
      ID           =  id;
      Text         =  text;
      Location     =  location;
      Type         =  type;
      Period       =  period;
      BoundsString =  boundsString;
      CreatedBy    =  createdBy;
      CreatedAt    =  createdAt;
      EditedBy     =  editedBy;
      EditedAt     =  editedAt;
    }

    /// <summary>
    /// Type and Location are parsed into the marker key. A null Text or BoundsString leaves its
    /// property out.
    /// </summary>
    public Marker ToMarker() {
      var markerType     = MarkerType.Parse(Type);
      var location       = SignalType.Parse(Location);
      var key            = new MarkerKey(markerType, location);
      var markerProperties = new MarkerProperties();
      if (Text != null) {
        markerProperties.Add("notes", Text);
      }

      if (BoundsString != null) {
        markerProperties.Add("bounds", BoundsString);
      }

      // An audit entry is written only when both the user and the time are set; for example "X" at
      // 12345 ticks becomes "X;12345". DateTimeKind is not stored.
      if (CreatedAt != DateTime.MinValue && CreatedBy != null) {
        var value = $"{CreatedBy};{CreatedAt.Ticks}";
        markerProperties.Add("createdby", value);
      }

      if (EditedAt != DateTime.MinValue && EditedBy != null) {
        var value = $"{EditedBy};{EditedAt.Ticks}";
        markerProperties.Add("lastedit", value);
      }

      return new Marker(ID, Period, key, markerProperties);
    }

    /// <summary>
    /// Any missing property leaves text, bounds or user as null and the time as DateTime.MinValue,
    /// which ToMarker in turn skips writing.
    /// </summary>
    public static StickyNote FromMarker(Marker marker) {
      var id          = marker.ID;
      var period      = marker.Period;
      var location    = marker.Key.Location.ToString();
      var type        = marker.Key.Type.ToString();
      string text     = null;
      string recStringBounds = null;
      string createdBy       = null;
      var createdAt          = DateTime.MinValue;
      string editedBy        = null;
      var editedAt           = DateTime.MinValue;

      if (marker.Properties.ContainsKey("notes")) {
        text = marker.Properties["notes"].Value;
      }

      if (marker.Properties.ContainsKey("bounds")) {
        recStringBounds = marker.Properties["bounds"].Value;
      }

      if (marker.Properties.ContainsKey("createdby")) {
        var parts = marker.Properties["createdby"].Value.Split(';');
        // The entry must split into exactly two parts, so a user name containing ';' drops the
        // whole entry. Unparseable ticks keep the user but leave the time at MinValue, and the
        // time comes back with Kind Unspecified.
        if (parts.Length == 2) {
          createdBy = parts[0];
          long ticks;
          if (long.TryParse(parts[1], out ticks)) {
            createdAt = new DateTime(ticks);
          }
        }
      }

      if (marker.Properties.ContainsKey("lastedit")) {
        var parts = marker.Properties["lastedit"].Value.Split(';');
        if (parts.Length == 2) {
          editedBy = parts[0];
          long ticks;
          if (long.TryParse(parts[1], out ticks)) {
            editedAt = new DateTime(ticks);
          }
        }
      }

      return new StickyNote(id, text, location, type, period, recStringBounds, createdBy, createdAt, editedBy, editedAt);
    }
  }
}
