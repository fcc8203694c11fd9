#region

using Lorvitor.CommonStrings;

#endregion

// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel {
  /// <summary>
  /// Does not contain contents of the snippet (which points to the database)
  /// </summary>
  public class SnippetEntry {
    public SnippetEntry() { }

    /// <summary>
    /// Intended for tests only! Does not set boolean combine, contents or combinatory snippets
    /// </summary>
    public SnippetEntry(string name, string category, bool isGlobal ) {
      Name     = name;
      Category = category;
      IsGlobal = isGlobal;
    }

    /// <summary>
    /// Same as the three-argument constructor, plus the stored id.
    /// </summary>
    public SnippetEntry(int? id, string name, string category, bool isGlobal) :
      this(name, category, isGlobal) {
      Id = id;
    }

    public int? Id { get; set; }
    public string Name { get; set; }
    public string Category { get; set; }
    public bool IsGlobal { get; set; }

    public bool IsLegacy { get; set; }

    /// <summary>
    /// Uses the same exact Category comparison as SnippetDescription.IsInterpretation, so both
    /// classes classify a snippet the same way.
    /// </summary>
    public bool IsInterpretation {
      get { return Category == Strings.InterpretationNotes; }
    }
  }
}
