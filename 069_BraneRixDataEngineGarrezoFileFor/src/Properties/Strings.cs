using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.GarrezoFileFormat.Properties
{
    /// <summary>
    /// Written from its callers: the part's string resources (String1…String117). No resource file came with
    /// the part: each text is its own name, the plainest working form. The format's units, its text-file markers and its
    /// OLE DB connection strings and queries sit in these texts, so those paths find nothing (README).
    /// </summary>
    internal static class Resources
    {
        internal static string String1 { get { return nameof(String1); } }
        internal static string String2 { get { return nameof(String2); } }
        internal static string String3 { get { return nameof(String3); } }
        internal static string String4 { get { return nameof(String4); } }
        internal static string String5 { get { return nameof(String5); } }
        internal static string String6 { get { return nameof(String6); } }
        internal static string String7 { get { return nameof(String7); } }
        internal static string String8 { get { return nameof(String8); } }
        internal static string String9 { get { return nameof(String9); } }
        internal static string String10 { get { return nameof(String10); } }
        internal static string String11 { get { return nameof(String11); } }
        internal static string String12 { get { return nameof(String12); } }
        internal static string String13 { get { return nameof(String13); } }
        internal static string String14 { get { return nameof(String14); } }
        internal static string String15 { get { return nameof(String15); } }
        internal static string String16 { get { return nameof(String16); } }
        internal static string String17 { get { return nameof(String17); } }
        internal static string String20 { get { return nameof(String20); } }
        internal static string String21 { get { return nameof(String21); } }
        internal static string String22 { get { return nameof(String22); } }
        internal static string String23 { get { return nameof(String23); } }
        internal static string String24 { get { return nameof(String24); } }
        internal static string String26 { get { return nameof(String26); } }
        internal static string String27 { get { return nameof(String27); } }
        internal static string String28 { get { return nameof(String28); } }
        internal static string String29 { get { return nameof(String29); } }
        internal static string String30 { get { return nameof(String30); } }
        internal static string String31 { get { return nameof(String31); } }
        internal static string String32 { get { return nameof(String32); } }
        internal static string String33 { get { return nameof(String33); } }
        internal static string String34 { get { return nameof(String34); } }
        internal static string String35 { get { return nameof(String35); } }
        internal static string String36 { get { return nameof(String36); } }
        internal static string String37 { get { return nameof(String37); } }
        internal static string String38 { get { return nameof(String38); } }
        internal static string String39 { get { return nameof(String39); } }
        internal static string String40 { get { return nameof(String40); } }
        internal static string String41 { get { return nameof(String41); } }
        internal static string String50 { get { return nameof(String50); } }
        internal static string String117 { get { return nameof(String117); } }
    }
}

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>Written from its callers: the part's message resources, each text its own name.</summary>
    internal static class Res
    {
        internal static string GarrezoLstFileLabel_ { get { return nameof(GarrezoLstFileLabel_); } }
        internal static string GarrezoScanResult_CannotLoadScoringMarkerInformation_ { get { return nameof(GarrezoScanResult_CannotLoadScoringMarkerInformation_); } }
        internal static string GarrezoScanResult_CannotLoadParameters_ { get { return nameof(GarrezoScanResult_CannotLoadParameters_); } }
        internal static string CannotLoadSignals_ { get { return nameof(CannotLoadSignals_); } }
    }

    /// <summary>
    /// Written from its callers: the obfuscated build's default signal name (jp) for a channel without a label;
    /// it hides its text, which is in no part: a placeholder made from its name.
    /// </summary>
    internal static class GarrezoSignalNames
    {
        internal static string jp()
        {
            return "#jp";
        }
    }

    /// <summary>Written from its callers: the obfuscated build's collection helper (an: "has any item").</summary>
    internal static class CollectionUtil
    {
        internal static bool an<T>(IEnumerable<T> items)
        {
            return items != null && items.Any();
        }
    }
}
