// Schema groups (DbSchema's first argument) of the old marker tables that LegacyEventLoader and
// MarkerTypeInfo read; the legacy marker rows (BraneRix.DataEngine.EventTypes.Legacy) give the same
// groups: "3423423" for the marker types, the hidden string -1347873101 for the classes and groups,
// given here through the placeholder accessor (it decodes nothing).
namespace Lorvitor.DataManagement.EventTypes.Legacy
{
    internal static class MarkerTypeTable
    {
        internal static readonly string table = "3423423";
    }

    internal static class MarkerClassDescriptor
    {
        internal static readonly string table = StringTable.GetString(-1347873101);
    }

    internal static class MarkerGroupInfo
    {
        internal static readonly string table = StringTable.GetString(-1347873101);
    }
}
