/*
 * A named set of values keyed by cleaned strings. SetValue sanitizes each key before storing it,
 * but the indexer and ContainsKey look keys up exactly as given. Callers must therefore ask with
 * already-clean names, such as the export column names.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed class IndexKeyWalker
{
    string name;
    Dictionary<String, Object> values;

    public IndexKeyWalker(String name)
    {
        this.name = name;
        values = new Dictionary<string, object>();
    }

    internal String GetName()
    {
        return name;
    }

    internal Object this[String key]
    {
        get
        {
            // An absent key throws KeyNotFoundException, so callers check ContainsKey first.
            return values[key];
        }
    }

    internal IEnumerable<String> GetKeys()
    {
        foreach (String key in values.Keys)
        {
            yield return key;
        }
    }

    internal Boolean ContainsKey(String key)
    {
        return values.ContainsKey(key);
    }

    internal void SetValue(String key, Object value)
    {
        key = SanitizeKey(key, String.Empty);
        this.values[key] = value;
    }

    /// <summary>
    /// Removes invalid file-name characters, '-' and '%' (the replacement is empty), then turns
    /// spaces into underscores. For example, "Val-1 %" becomes "Val1_".
    /// </summary>
    static String SanitizeKey(String key, String replacement)
    {
        List<char> invalid = new List<char>();
        invalid.AddRange(Path.GetInvalidFileNameChars());
        invalid.Add('-');
        invalid.Add('%');

        foreach (char character in invalid)
        {
            key = key.Replace(new String(character, 1), replacement);
        }
        return key.Replace(' ', '_');
    }

    internal void CopyFrom(IndexKeyWalker other)
    {
        foreach (String key in other.GetKeys())
        {
            // Later writes win: keys already present are overwritten with the other record's
            // values.
            this.SetValue(key, other[key]);
        }
    }
}
