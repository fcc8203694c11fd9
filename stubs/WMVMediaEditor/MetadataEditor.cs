// Stand-in for BraneRix.WMVMediaEditor's MetadataEditor: it read a Windows Media file's header attributes
// through the Windows Media Format SDK (WMVCore.dll), which is not had here. It opens the file (so a missing file
// fails as before) and finds no attributes: Count is 0 and every name gives null. Only the members called.
using System;
using System.IO;

namespace BraneRix.WMVMediaEditor
{
    public sealed class MetadataAttribute
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public sealed class MetadataEditor : IDisposable
    {
        public MetadataEditor(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("No such media file", fileName);
        }

        public int Count => 0;

        public MetadataAttribute this[int index] => throw new ArgumentOutOfRangeException(nameof(index));

        public object GetAttributeByName(string name) => null;

        void IDisposable.Dispose()
        {
        }
    }
}
