/*
 * Finds exported recordings under a directory. The first pass keeps each numbered "Wx16 Data"
 * folder whose signals subfolder holds at least one .xmlt file. The second pass collects the .xmlt
 * and .pns files from that subfolder and the .pnf files from the night folder, and returns one
 * WatermarkScanResult per folder, ordered by folder number through the SortedList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.WatermarkFileFormat
{
    public class WatermarkScanner : IScanner, IDisposable
    {
        public WatermarkScanner()
            : base()
        {
        }

        public IScanResult[] ScanPath(string path)
        {
            List<IScanResult> result = new List<IScanResult>();

            // Wx16 Data folder validation
            const string wxFolderTemplate = @"Wx16 Data {0}";
            const string signalsFolder = @"Data{0}{0}Signals";
            const string xmltFile = @"*.xmlt";
            const string pnsFile = @"*.pns";
            const string pnfFile = @"*.pnf";
            SortedList<int, string> folders = new SortedList<int, string>();

            // Only folder numbers 1 to 9 are checked.
            for (int i = 1; i < 10; i++)
            {
                string wxFolder = Path.Combine(path, string.Format(wxFolderTemplate, i));

                if (Directory.Exists(wxFolder))
                {
                    // The template uses only {0}, so the path is "Data", two separators, then
                    // "Signals". The second format argument is not used.
                    string signalsPath = Path.Combine(wxFolder, string.Format(signalsFolder, Path.DirectorySeparatorChar, "Signals"));                    

                    if (Directory.Exists(signalsPath))
                    {
                        string[] files = Directory.GetFiles(signalsPath, xmltFile);
                        if (files.Length > 0)
                        {
                            folders.Add(i, wxFolder);
                        }
                    }
                }
            }
            
            // Check results
            if (folders.Count > 0)
            {
                foreach(KeyValuePair<int, string> pair in folders)
                {
                    List<string> files = new List<string>();
                    string signalsPath = Path.Combine(pair.Value, string.Format(signalsFolder, Path.DirectorySeparatorChar, "Signals"));
                    files.AddRange(Directory.GetFiles(signalsPath, xmltFile));
                    files.AddRange(Directory.GetFiles(signalsPath, pnsFile));
                    files.AddRange(Directory.GetFiles(pair.Value, pnfFile));

                    // files[0] is an .xmlt file because those are added first. Its name loses its
                    // last 11 characters, and a dash and the folder number are added. A name
                    // shorter than 11 characters makes Substring throw.
                    string fileNameTemplate = Path.GetFileName(files[0]);
                    string fileName = fileNameTemplate.Substring(0, fileNameTemplate.Length - 11) + "-" + pair.Key.ToString();

                    // The location is the parent of the numbered folder, so all nights of one
                    // export share a directory and differ by name suffix.
                    result.Add(new WatermarkScanResult(files.ToArray(), new RecordingLocation(Path.GetDirectoryName(pair.Value), fileName), pair.Key));
                }
            }

            return result.ToArray();
        }

        public void Dispose()
        {
        }
    }
}
