// Stand-in for XPBurnCD, the XP CD-burning wrapper's recorder (a disc recorder behind Windows' IMAPI COM service: a device,
// not rebuilt here). It takes the files to burn (AddFile) and RecordDisc "burns" them by copying them into a folder that
// stands for the disc (DiscFolder, by default XPBurnCD under the temporary folder), then reports the end of the burn
// through BurnComplete, or BurnFailed (status 1) when a file can't be written.
using System;
using System.Collections.Generic;
using System.IO;

namespace BraneRix.XPBurn
{
    public class XPBurnCD
    {
        public static string DiscFolder = Path.Combine(Path.GetTempPath(), "XPBurnCD");

        readonly List<KeyValuePair<string, string>> _files = new List<KeyValuePair<string, string>>();

        public event NotifyCompletionStatus BurnComplete;
        public event NotifyCompletionStatus BurnFailed;

        // the file at `fileName` goes on the disc as `nameOnDisc` (a rooted name keeps its folders below the disc's root)
        public void AddFile(string fileName, string nameOnDisc)
        {
            _files.Add(new KeyValuePair<string, string>(fileName, nameOnDisc));
        }

        public void RecordDisc(bool simulate, bool ejectAfterBurn)
        {
            try
            {
                foreach (var file in _files)
                {
                    var to = Path.Combine(DiscFolder, file.Value.TrimStart('/', '\\').Replace(":", ""));
                    if (simulate) continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file.Key, to, true);
                }
            }
            catch (IOException)
            {
                BurnFailed?.Invoke(1);
                return;
            }
            catch (UnauthorizedAccessException)
            {
                BurnFailed?.Invoke(1);
                return;
            }
            BurnComplete?.Invoke(0);
        }

        public void Close()
        {
            _files.Clear();
        }
    }
}
