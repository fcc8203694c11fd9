namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The part's own texts that its code asks for (no resources came with the part), in their
    /// plainest working form: the name as its text.
    /// </summary>
    internal static class ComponentModelStrings
    {
        public static string AnalysisTag => "AnalysisTag";
        public static string SubjectNameExtension => "SubjectNameExtension";
        public static string RecordingNameExtension => "RecordingNameExtension";
        public static string DETECTOR => "DETECTOR";
        public static string COULD_NOT_FIND_INPUTSOURCE_VALUE => "COULD_NOT_FIND_INPUTSOURCE_VALUE {0}";
        public static string BlobAreNotSupportedException => "BlobAreNotSupportedException";
        public static string AssemblyTag => "AssemblyTag";
        public static string DORRIREL => "DORRIREL";
        public static string DORRIREL_DOT_COM => "DORRIREL_DOT_COM";
    }
}
