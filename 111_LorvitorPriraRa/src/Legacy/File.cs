using BraneRix.DataEngine.FileFormat;

namespace Lorvitor.PriraRa.Legacy
{
    /// <summary>
    /// File names of a Lorvitor recording folder: one .bin per signal (as LorvitorFileFormat writes
    /// them), the intermediate signal and audio files and the device ini (extensions from LorvitorDefs).
    /// </summary>
    public static class File
    {
        public const string Extension = ".bin";
        public const string Extension_AS1 = LorvitorDefs.LorvitorIntermediateFileExtension;
        public const string Extension_AF1 = LorvitorDefs.LorvitorAudioFileExtension;
        public const string Filename = "Device" + LorvitorDefs.IniExtension;
    }
}
