// Stand-in for the Shell32 COM interop types (the Windows shell's namespace: folders and their items). Only the members
// the file-system list view calls. There is no Windows shell here: creating a Shell throws, as creating the COM object
// fails where the shell is not registered.
using System;
using System.Collections;

namespace Shell32
{
    public class Shell
    {
        public Shell()
        {
            throw new PlatformNotSupportedException("Shell32: the Windows shell's COM library (Shell.Application) is not available here.");
        }

        public Folder NameSpace(object vDir) => null;
    }

    public interface Folder
    {
        string Title { get; }
        Folder ParentFolder { get; }
        FolderItems Items();
    }

    public interface Folder2 : Folder
    {
        FolderItem Self { get; }
    }

    public interface FolderItems : IEnumerable
    {
    }

    public interface FolderItem
    {
        string Name { get; }
        string Path { get; }
        string Type { get; }
        bool IsFolder { get; }
        bool IsFileSystem { get; }
        bool IsBrowsable { get; }
        DateTime ModifyDate { get; }
        object GetFolder { get; }
        object Parent { get; }
    }
}
