/*
 * Pairs a file's name with its device-side file name.
 */
using System.IO;

namespace Lorvitor.SystemUtilities
{
    public class FileTemplate
    {
        /// <summary>
        /// Counter 7 gives FILE007.DAT; counters above 999 simply produce more digits.
        /// </summary>
        public FileTemplate(string filePath, int counter)
        {
            FileName = System.IO.Path.GetFileName(filePath);
            DeviceFileName = $"FILE{counter:D3}.DAT";
            Path = filePath;
        }
        /// <summary>
        /// This constructor leaves Path null.
        /// </summary>
        public FileTemplate(string fileName, string deviceFileName)
        {
            FileName = fileName;
            DeviceFileName = deviceFileName;
        }

        public string DeviceFileName {get; private set;}
        public string FileName { get; private set; }
        public string Path { get; private set; }
    }
}
