namespace BraneRix.ComponentModel
{
    // The table and column names Marker is stored under. No part holds these classes; the names
    // are those the twin Lorvitor.ComponentModel.Marker writes out for the same fields.
    internal static class TableNames
    {
        public const string MARKER = "marker";
    }

    internal static class FieldNames
    {
        public const string START_TIME = "starts_at";
        public const string END_TIME = "ends_at";
        public const string NOTES = "notes";
        public const string TYPE = "type";
        public const string LOCATION = "location";
        public const string MARKER_IS_HIDDEN = "is_deleted";
    }
}
