/*
 * Scanner that recognizes a recording folder by the project file inside it and wraps the folder's
 * storage in a scan result.
 */
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.SomnoStarFileFormat;
using System;
using System.IO;

internal sealed class RecordingScanner : IScanner, IDisposable
{
    #region Overrides -------------------------------------------------------

    public IScanResult[] ScanPath(string path)
    {
        var results = new System.Collections.Generic.List<IScanResult>();
        // Only the folder itself is checked, not its subfolders, so the result has zero or one
        // entry.
        if (File.Exists(Path.Combine(path, "Project.xml")))
        {
            var rs = new SomnoStarScanResult(new RecordingStorage(path));
            results.Add(rs);
        }

        return results.ToArray();
    }

    #endregion

    #region Implementation Of IDisposable -----------------------------------

    public void Dispose()
    {
    }

    #endregion
}
