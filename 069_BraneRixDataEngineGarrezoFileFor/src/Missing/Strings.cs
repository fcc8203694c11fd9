using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.GarrezoFileFormat.Properties
{
    /// <summary>
    /// Written for this build (in no part): the part's string resources (String1…String117). No resource file came with
    /// the part: each text is its own name, the plainest working form. The format's units, its text-file markers and its
    /// OLE DB connection strings and queries sit in these texts, so those paths find nothing (README).
    /// </summary>
    internal static class Resources
    {
        internal static string String1 => nameof(String1);
        internal static string String2 => nameof(String2);
        internal static string String3 => nameof(String3);
        internal static string String4 => nameof(String4);
        internal static string String5 => nameof(String5);
        internal static string String6 => nameof(String6);
        internal static string String7 => nameof(String7);
        internal static string String8 => nameof(String8);
        internal static string String9 => nameof(String9);
        internal static string String10 => nameof(String10);
        internal static string String11 => nameof(String11);
        internal static string String12 => nameof(String12);
        internal static string String13 => nameof(String13);
        internal static string String14 => nameof(String14);
        internal static string String15 => nameof(String15);
        internal static string String16 => nameof(String16);
        internal static string String17 => nameof(String17);
        internal static string String20 => nameof(String20);
        internal static string String21 => nameof(String21);
        internal static string String22 => nameof(String22);
        internal static string String23 => nameof(String23);
        internal static string String24 => nameof(String24);
        internal static string String26 => nameof(String26);
        internal static string String27 => nameof(String27);
        internal static string String28 => nameof(String28);
        internal static string String29 => nameof(String29);
        internal static string String30 => nameof(String30);
        internal static string String31 => nameof(String31);
        internal static string String32 => nameof(String32);
        internal static string String33 => nameof(String33);
        internal static string String34 => nameof(String34);
        internal static string String35 => nameof(String35);
        internal static string String36 => nameof(String36);
        internal static string String37 => nameof(String37);
        internal static string String38 => nameof(String38);
        internal static string String39 => nameof(String39);
        internal static string String40 => nameof(String40);
        internal static string String41 => nameof(String41);
        internal static string String50 => nameof(String50);
        internal static string String117 => nameof(String117);
    }
}

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>Written for this build (in no part): the part's message resources, each text its own name.</summary>
    internal static class Res
    {
        internal static string GarrezoLstFileLabel_ => nameof(GarrezoLstFileLabel_);
        internal static string GarrezoScanResult_CannotLoadScoringMarkerInformation_ => nameof(GarrezoScanResult_CannotLoadScoringMarkerInformation_);
        internal static string GarrezoScanResult_CannotLoadParameters_ => nameof(GarrezoScanResult_CannotLoadParameters_);
        internal static string CannotLoadSignals_ => nameof(CannotLoadSignals_);
    }

    /// <summary>
    /// Written for this build (in no part): the obfuscated build's default signal name (jp) for a channel without a label;
    /// it hides its text, which is in no part: a placeholder made from its name.
    /// </summary>
    internal static class GarrezoSignalNames
    {
        internal static string jp() => "#jp";
    }

    /// <summary>Written for this build (in no part): the obfuscated build's collection helper (an: "has any item").</summary>
    internal static class CollectionUtil
    {
        internal static bool an<T>(IEnumerable<T> items) => items != null && items.Any();
    }
}
