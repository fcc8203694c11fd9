/*
 * Manages the application's temporary folder. The first use of the class deletes and recreates
 * PathInfo.TempPath, and each CreateCleanSubfolder call then adds a uniquely named subfolder
 * inside it.
 */
using System;
using System.IO;

namespace Lorvitor.ApplicationModel
{
    public static class TempFolder
    {
        static TempFolder()
        {
            PurgeExistingAndInitialize();
        }

        private static void PurgeExistingAndInitialize()
        {
            // Any failure while deleting or creating is ignored, so later callers cannot rely on
            // the folder existing.
            try
            {
                // Remove any existing directory.
                if (Directory.Exists(PathInfo.TempPath))
                {
                    Directory.Delete(PathInfo.TempPath, true);
                }

                Directory.CreateDirectory(PathInfo.TempPath);
            }
            catch (Exception)
            {

            }
        }

        public static string CreateCleanSubfolder()
        {
            // A fresh GUID name gives each caller its own empty folder.
            var dir = Path.Combine(PathInfo.TempPath, Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);

            return dir;
        }
    }
}
