namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// These strings are used to document commandline arguments
    /// </summary>
    public static class ArgumentStrings
    {
        public static readonly string OpenRecording = "/recording <path_to_recording>";
    }

    /// <summary>
    /// These strings are used to document commandline examples
    /// </summary>
    public static class ExampleStrings
    {
        /// <summary>
        /// The escaped quotes keep a path containing spaces as a single argument for the /recording
        /// form above.
        /// </summary>
        public static readonly string OpenRecording = "/recording \"C:\\Users\\User\\MyRecording\"";
    }
}
