/*
 * Reads and writes a simple INI format as an in-memory model: IniModel holds ordered sections
 * (IniRoot), each holding ordered name/value pairs (IniItem). Open funnels a path or stream
 * through ParseFileContent into ParseTextContent, which builds the model line by line, and Save
 * writes the model's ToString text to a file. Section and key lookups compare trimmed, lower-cased
 * names, while duplicates are kept in insertion order.
 */
using System;
using System.IO;
using System.Text;

namespace BraneRix.ComponentModel {

  public class IniFile {

    public IniFile() {

    }

    /// <summary>
    /// Writes the inifile on disk.
    /// </summary>
    public static void Save(string path, IniModel model) {
      FileStream fileStream = null;
      try {
        // FileMode.Create truncates an existing file.
        fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
        StreamWriter writer = new StreamWriter(fileStream);
        writer.Write(model.ToString());
        // The writer is never disposed, so this flush is what pushes buffered text into the stream
        // before finally closes it.
        writer.Flush();
      } finally {
        if (fileStream != null)
          fileStream.Close();
      }
    }
    public static IniModel Open(string path) {
      FileStream fileStream = null;
      try {
        fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        // The content is fully read before this returns, so the finally block closes the file only
        // after parsing.
        return Open(fileStream);
      } finally {
        if (fileStream != null)
          fileStream.Close();
      }
    }
    public static IniModel Open(Stream stream) {
      // The reader is not disposed, so the caller's stream is left open.
      StreamReader reader = new StreamReader(stream);
      return ParseFileContent(reader);
    }
    public static IniModel ParseFileContent(StreamReader reader) {
      return ParseTextContent(reader.ReadToEnd());
    }
    public static IniModel ParseTextContent(string text) {
      IniModel model = new IniModel();
      IniRoot currentRoot = null;
      // Only "\r\n" separates lines, and blank lines are dropped.
      string[] lines = text.Split(new string[] { "\r\n" },
      StringSplitOptions.RemoveEmptyEntries);
      foreach (string line in lines) {
        // A header of two characters or fewer, such as "[]", clears the current section, so the
        // pairs after it are ignored until the next valid header.
        if (line.StartsWith("[")) {
          // Read root
          if (line.Length > 2) {
            int startPosition = line.IndexOf("[");
            int endPosition = line.IndexOf("]");
            // A header line without "]" leaves the current section unchanged, so its pairs keep
            // going into the previous section.
            if (endPosition > startPosition) {
              // The line starts with "[", so startPosition is 0 and length endPosition - 1 takes
              // exactly the bracketed text: "[main]" gives end 5 and "main". A repeated name
              // creates a second section.
              string rootName = line.Substring(startPosition + 1, endPosition - 1).Trim();
              currentRoot = model.Add(rootName);
            }
          } else {
            currentRoot = null;
          }
        } else if (currentRoot != null) {
          string[] tokens = line.Split('=');
          // Exactly one '=' is required: "a=b=c" splits into three tokens and is dropped, as is a
          // line with no '='.
          if (tokens.Length == 2) {
            currentRoot.Add(tokens[0].Trim(), tokens[1].Trim());
          }
        }
      }
      return model;
    }
  }
  public sealed class IniItem {
    private string _value;
    private string _name;

    /// <summary>
    /// A null name or value throws at Trim.
    /// </summary>
    public IniItem(string name, string value) {
      _name = name.Trim();
      _value = value.Trim();
    }
    public string Value {
      get { return _value; }
      set { _value = value.Trim(); }
    }
    public string Name {
      get { return _name; }
      set { _name = value.Trim(); }
    }
    public override string ToString() {
      return _name + "=" + _value;
    }
  }
  public sealed class IniModel : System.Collections.Generic.IEnumerable<IniRoot> {
    private System.Collections.Generic.List<IniRoot> _roots;
    public IniModel() {
      _roots = new System.Collections.Generic.List<IniRoot>();
    }
    public bool Contains(string name) {
      IniRoot r = Find(name);
      return (r != null);
    }
    public IniRoot this[string name] {
      get { return Find(name); }
    }
    public IniRoot this[int index] {
      get { return _roots[index]; }
    }
    public int Count {
      get { return _roots.Count; }
    }
    /// <summary>
    /// Case-insensitive match on trimmed names; when names repeat, the first section added wins. A
    /// null name throws.
    /// </summary>
    public IniRoot Find(string name) {
      return _roots.Find(delegate(IniRoot r) {
        return r.Name.Trim().ToLower() == name.Trim().ToLower();
      });
    }
    public IniRoot Add(string name) {
      IniRoot root = new IniRoot(name);
      _roots.Add(root);
      return root;
    }
    /// <summary>
    /// Writes each section as its header line, one name=value line per item, then a blank line.
    /// </summary>
    public override string ToString() {
      StringBuilder builder = new StringBuilder();
      foreach (IniRoot root in this) {
        builder.AppendLine(root.ToString());
        foreach (IniItem item in root) {
          builder.AppendLine(item.ToString());
        }
        builder.AppendLine();
      }
      return builder.ToString();
    }
    public System.Collections.Generic.IEnumerator<IniRoot> GetEnumerator() {
      return _roots.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return _roots.GetEnumerator();
    }
    internal static void Missing(string msg) {
      throw new Exception(msg);
    }
  }
  public sealed class IniRoot : System.Collections.Generic.IEnumerable<IniItem> {
    private string _name;
    private System.Collections.Generic.List<IniItem> _items;
    public IniRoot(string name) {
      _name = name.Trim();
      _items = new System.Collections.Generic.List<IniItem>();
    }
    public bool Contains(string name) {
      IniItem i = Find(name);
      return (i != null);
    }
    public string Name {
      get { return _name; }
      set { _name = value.Trim(); }
    }
    public IniItem this[string name] {
      get { return Find(name); }
    }
    public IniItem this[int index] {
      get { return _items[index]; }
    }
    public int Count {
      get { return _items.Count; }
    }
    /// <summary>
    /// Same matching rule as IniModel.Find: trimmed, case-insensitive, first duplicate wins.
    /// </summary>
    public IniItem Find(string name) {
      return _items.Find(delegate(IniItem i) {
        return i.Name.Trim().ToLower() == name.Trim().ToLower();
      });
    }
    public IniItem Add(string name, string value) {
      IniItem item = new IniItem(name, value);
      _items.Add(item);
      return item;
    }
    public override string ToString() {
      return "[" + _name + "]";
    }
    #region IEnumerable<Item> Members

    public System.Collections.Generic.IEnumerator<IniItem> GetEnumerator() {
      return _items.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return _items.GetEnumerator();
    }

    #endregion
  }
}
