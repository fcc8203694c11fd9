/*
 * Mirrors a sticky note as a mutable record for storage. Its schema names the columns, WriteTo and
 * ReadFrom map the properties to those columns, and the Period is split into two tick columns. The
 * extension methods copy every field between the immutable note and this model in both directions.
 */
using System;

namespace Lorvitor.ComponentModel {
  public class StickyNoteDbModel : IDbSerializable {
    public StickyNoteDbModel(string id, string text, string location, string type, Period period, string boundsString,
                             string createdBy, DateTime createdAt, string editedBy, DateTime editedAt) {
      ID           = id;
      Text         = text;
      Location     = location;
      Type         = type;
      Period       = period;
      BoundsString = boundsString;
      CreatedBy    = createdBy;
      CreatedAt    = createdAt;
      EditedBy     = editedBy;
      EditedAt     = editedAt;
    }

    public StickyNoteDbModel() { }

    public string ID { get; set; }
    public string Text { get; set; }
    public string Location { get; set; }
    public string Type { get; set; }
    public Period Period { get; set; }
    public string BoundsString { get; set; }
    public string CreatedBy { get; set; }
    public DateTime CreatedAt { get; set; }
    public string EditedBy { get; set; }
    public DateTime EditedAt { get; set; }

    /// <summary>
    /// These column names must match the keys used in WriteTo and ReadFrom. Any field added here
    /// also has to be added to both constructors, both mappers and both extension methods.
    /// </summary>
    public DbSchema GetSchema() {
      var schema = new DbSchema("sticky_note", "notes");
      schema.AddField("guid", FieldType.Text);
      schema.AddField("starts_at", FieldType.Ticks);
      schema.AddField("ends_at", FieldType.Ticks);
      schema.AddField("notes", FieldType.Text);
      schema.AddField("type", FieldType.Text);
      schema.AddField("location", FieldType.Text);
      schema.AddField("bounds_string", FieldType.Text);
      schema.AddField("created_by", FieldType.Text);
      schema.AddField("created_at", FieldType.Ticks);
      schema.AddField("edited_by", FieldType.Text);
      schema.AddField("edited_at", FieldType.Ticks);
      return schema;
    }

    /// <summary>
    /// Times are stored as ticks, so DateTime.MinValue is written as 0 and DateTimeKind is lost.
    /// </summary>
    public void WriteTo(Record record) {
      record["guid"]         = ID;
      record["notes"]        = Text;
      record["starts_at"]    = Period.From.Ticks;
      record["ends_at"]      = Period.To.Ticks;
      record["type"]         = Type;
      record["location"]     = Location;
      record["bounds_string"] = BoundsString;
      record["created_by"]   = CreatedBy;
      record["created_at"]   = CreatedAt.Ticks;
      record["edited_by"]    = EditedBy;
      record["edited_at"]    = EditedAt.Ticks;
    }

    /// <summary>
    /// Rebuilds Period from the two tick columns; every time read back has Kind Unspecified.
    /// </summary>
    public void ReadFrom(Record record) {
      ID         = (string) record["guid"];
      Text       = (string) record["notes"];
      Location   = (string) record["location"];
      Type       = (string) record["type"];
      var startsAt  = new DateTime(record.Long("starts_at"));
      var endsAt    = new DateTime(record.Long("ends_at"));
      Period     = new Period(startsAt, endsAt);
      BoundsString = (string) record["bounds_string"];
      CreatedBy    = (string) record["created_by"];
      CreatedAt    = new DateTime(record.Long("created_at"));
      var editedBy   = (string) record["edited_by"];
      // A null edited_by leaves EditedBy as it was, which is null on a freshly built model and the
      // earlier value on a reused one.
      if (editedBy != null) {
        EditedBy = editedBy;
      }

      var editedAt = record.Long("edited_at");
      EditedAt   = new DateTime(editedAt);
    }
  }

  /// <summary>
  /// Straight field-by-field copies, so converting a note to the model and back keeps every value.
  /// </summary>
  public static class StickyNoteExtensions {
    public static StickyNoteDbModel ToDbModel(this StickyNote note)
      => new StickyNoteDbModel(note.ID, note.Text, note.Location, note.Type, note.Period, note.BoundsString,
                               note.CreatedBy, note.CreatedAt, note.EditedBy, note.EditedAt);

    public static StickyNote ToNote(this StickyNoteDbModel dbModel)
    => new StickyNote(dbModel.ID, dbModel.Text,
      dbModel.Location, dbModel.Type,
      dbModel.Period, dbModel.BoundsString,
      dbModel.CreatedBy, dbModel.CreatedAt,
      dbModel.EditedBy, dbModel.EditedAt);
  }
}
