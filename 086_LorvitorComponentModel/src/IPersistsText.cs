/*
 * Persists state as text through a stream writer and reader, with a dirty flag.
 */
using System.IO;

namespace Lorvitor.ComponentModel
{
    public interface IPersistsText
    {
        void Save(StreamWriter writer);
        void Load(StreamReader reader);
        bool IsDirty { get; }

    }
}
