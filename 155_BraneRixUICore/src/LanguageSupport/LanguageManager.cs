/*
 * Builds a list of cultures that have language resources, shared by every instance through static
 * fields. English always comes first, then one culture for each subfolder of the given path that
 * holds a qualifying DLL and whose name resolves to a culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BraneRix.UI.Core.LanguageSupport
{
    public class LanguageManager
    {
        private const int CustomUnspecifiedLcid = 4096;
        private static readonly List<CultureInfo> LoadedCultureInfos = new List<CultureInfo>();
        // On Initialization. Save path to dictionary with Language Resources.
        private static string LoadedPath;

        public void Initialize(string path)
        {
            // Load new path
            if (path == LoadedPath) return;
            // A different path rebuilds the list from scratch, while the same path returns early
            // and keeps the current list.
            LoadedPath = path;
            LoadedCultureInfos.Clear();
            AddCultureInfo("en");

            foreach (var languageFileDir in Directory.GetDirectories(path)
                                                     .Where(p => !p.StartsWith(".") && !p.StartsWith("x") && !p.StartsWith("model", System.StringComparison.OrdinalIgnoreCase)))
            {
                if (Directory.GetFiles(languageFileDir, "*.dll").Where(f=>!f.Contains("pgrader")).Any())
                {
                    try
                    {
                        // Folder names that are not culture names throw CultureNotFoundException
                        // and are skipped.
                        AddCultureInfo(Path.GetFileName(languageFileDir));
                    }
                    catch (CultureNotFoundException)
                    {
                        // Do nothing
                    }
                }
            }
        }

        private void AddCultureInfo(string dirName)
        {
            CultureInfo ci = CultureInfo.GetCultureInfo(dirName);
            // Cultures reporting the custom-unspecified LCID 4096 are left out of the list.
            if (ci.LCID != CustomUnspecifiedLcid)
                LoadedCultureInfos.Add(ci);
        }

        public CultureInfo[] Cultures
        {
            get { return LoadedCultureInfos.ToArray(); }
        }
    }
}
