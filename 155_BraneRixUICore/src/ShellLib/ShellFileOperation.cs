using System;

namespace ShellLib
{
    /// <summary>
    /// A copy or delete of files through the shell (its progress dialog, recycle handling, owner
    /// window). Written from its callers (RecordingMoveUtilities, LiveFolderLibrarySet).
    /// </summary>
    public class ShellFileOperation
    {
        public enum FileOperations : uint
        {
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            OperationCopy = FO_COPY,
            OperationDelete = FO_DELETE
        }

        [Flags]
        public enum ShellFileOperationFlags : ushort
        {
            FOF_MULTIDESTFILES = 0x0001,
            FOF_NOCONFIRMATION = 0x0010,
            FOF_SIMPLEPROGRESS = 0x0100,
            FOF_ALLOWUNDO = 0x0040,
            ALLOWUNDO = FOF_ALLOWUNDO,
            ADDUNDORECORD = FOF_ALLOWUNDO
        }

        public FileOperations Operation { get; set; } = FileOperations.FO_COPY;
        public ShellFileOperationFlags OperationFlags { get; set; }
        public IntPtr OwnerWindow { get; set; }
        public string[] SourceFiles { get; set; } = new string[0];
        public string[] DestFiles { get; set; } = new string[0];

        /// <summary>
        /// Runs the operation; false when the shell reports an error or the user cancelled. With
        /// several destinations each source goes to its own destination.
        /// </summary>
        public bool DoOperation()
        {
            var flags = OperationFlags;
            if (DestFiles != null && DestFiles.Length > 1)
                flags |= ShellFileOperationFlags.FOF_MULTIDESTFILES;
            var op = new ShellApi.SHFILEOPSTRUCT
            {
                hwnd = OwnerWindow,
                wFunc = (uint)Operation,
                pFrom = DoubleNullTerminated(SourceFiles),
                pTo = DestFiles == null || DestFiles.Length == 0 ? null : DoubleNullTerminated(DestFiles),
                fFlags = (ushort)flags
            };
            var result = ShellApi.SHFileOperation(ref op);
            return result == 0 && op.fAnyOperationsAborted == 0;
        }

        /// <summary>The shell's list form: names separated by NUL, ended by two NULs.</summary>
        private static string DoubleNullTerminated(string[] names)
        {
            return string.Join("\0", names) + "\0\0";
        }
    }
}
