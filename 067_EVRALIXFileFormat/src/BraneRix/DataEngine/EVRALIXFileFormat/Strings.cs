namespace BraneRix.DataEngine.EVRALIXFileFormat
{
    /// <summary>
    /// Written from its callers: the part's string resource, in the plainest working form,
    /// each text its own name. So the plugin's id and file type read "EVRALIX_ID" and "EVRALIX_SHORTDESCRIPTION", and the
    /// scanner's file pattern (a regular expression), the value, parameter and sound file names are their names too:
    /// they name no real file.
    /// </summary>
    internal static class Strings
    {
        internal const string EVRALIX_ID = "EVRALIX_ID";
        internal const string EVRALIX_SHORTDESCRIPTION = "EVRALIX_SHORTDESCRIPTION";
        internal const string EVRALIX_FULLDESCPTION = "EVRALIX_FULLDESCPTION";
        internal const string EVRALIX_SOUND = "EVRALIX_SOUND";
        internal const string EVRALIX_DOTVALU = "EVRALIX_DOTVALU";
        internal const string EVRALIX_DOTPARAM = "EVRALIX_DOTPARAM";
        internal const string EVRALIX_SIGNALLOAD = "EVRALIX_SIGNALLOAD";
        internal const string EVRALIX_FILEREADER = "EVRALIX_FILEREADER";
        internal const string EVRALIX_DATATIME = "EVRALIX_DATATIME";
        internal const string Name = "Name";
        internal const string Settings = "Settings";
    }
}
