namespace BraneRix.ComponentModel
{
  using System;
  using System.IO;

  /// <summary>
  /// Utility class that manages a temporary folder where files can be saved.
  /// </summary>
  public static class TempFolder
  {
    /// <summary>
    /// Runs once, on first use of the class, and empties any folder left from before.
    /// </summary>
    static TempFolder()
    {
      // create a temp folder during construction
      InitializeTempFolder();
    }

    private static void InitializeTempFolder()
    {
      try
      {
        if (Directory.Exists(PathInfo.TempPath))   // remove previous contents
          Directory.Delete(PathInfo.TempPath, true); 

        Directory.CreateDirectory(PathInfo.TempPath); // create an empty base folder
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Each call creates a new folder named by a GUID under the temp path, so callers never share
    /// one.
    /// </summary>
    public static string CreateCleanSubfolder()
    {
      string path = Path.Combine(PathInfo.TempPath, Guid.NewGuid().ToString());
      Directory.CreateDirectory(path);
      return path;
    }
  }
}
