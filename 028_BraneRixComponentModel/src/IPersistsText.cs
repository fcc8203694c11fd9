/*
 * Saves through a StreamWriter, loads from a StreamReader, and reports unsaved changes.
 */
using System.IO;

namespace BraneRix.ComponentModel
{
    public interface IPersistsText
    {
        void Save(StreamWriter writer);
        void Load(StreamReader reader);
        bool IsDirty { get; }
    }
}
