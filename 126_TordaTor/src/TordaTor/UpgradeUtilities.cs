/*
 * Static folder helpers. DeleteFolder runs a shell delete without confirmation prompts and then
 * recreates the folder, so the folder exists afterwards; CopyFilesRecursively copies a tree.
 */
using System;
using System.IO;

namespace TordaTor
{
    public class UpgradeUtilities
    {
        public static void DeleteFolder(string path)
        {
            var fo = new ShellLib.ShellFileOperation { Operation = ShellLib.ShellFileOperation.FileOperations.FO_DELETE };
            fo.OperationFlags |= ShellLib.ShellFileOperation.ShellFileOperationFlags.FOF_NOCONFIRMATION;
            fo.SourceFiles = new String[] { path };
            fo.DoOperation();
            Directory.CreateDirectory(path);
        }

        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target, bool overwrite)
        {
            // Subfolders are copied first, depth-first, and CreateSubdirectory makes each target
            // subfolder even when it ends up empty.
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name), overwrite);
            }
            foreach (FileInfo file in source.GetFiles())
            {
                string path = Path.Combine(target.FullName, file.Name);
                // With overwrite false, an existing target file is kept. The target folder is made
                // only when a file is copied.
                if (overwrite || !File.Exists(path))
                {
                    if (!Directory.Exists(target.FullName))
                    {
                        Directory.CreateDirectory(target.FullName);
                    }
                    file.CopyTo(path, overwrite);
                }
            }
        }
    }
}
