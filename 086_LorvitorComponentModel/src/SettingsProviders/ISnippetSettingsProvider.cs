/*
 * Declares snippet storage: entries are listed, resolved to snippet descriptions, saved from name,
 * category and raw byte content, removed or renamed.
 */
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.SettingsProviders
{
    public interface ISnippetSettingsProvider
    {
        List<SnippetEntry> GetSnippetEntries();

        ISnippetDescription GetSnippet(SnippetEntry snippetEntry);
        void Save(string name, string category, byte[] content, SnippetEntry toUpdate);
        void Remove(SnippetEntry snippetEntry);
        void Rename(SnippetEntry snippetEntry, string newName);
    }
}
