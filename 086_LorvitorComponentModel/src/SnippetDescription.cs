/*
 * Holds a snippet's name, category and raw byte content. The snippet counts as an interpretation
 * when its category equals the shared InterpretationNotes string, and it prints as "Category -
 * Name".
 */
#region

using Lorvitor.CommonStrings;

#endregion

// ReSharper disable once CheckNamespace

namespace Lorvitor.ComponentModel {
  /// <summary>
  ///   Contains all the information about a snippet, including the contents therof
  /// </summary>
  public class SnippetDescription : ISnippetDescription {
    public SnippetDescription() { }

    public SnippetDescription(string name, string category, byte[] content, bool isLegacy = false) {
      Name     = name;
      Category = category;
      Content  = content;
      IsLegacy = isLegacy;
    }

    public string Name { get; set; }

    public string Category { get; set; }

    /// <summary>
    /// Virtual with a protected internal setter, so subclasses or this assembly can supply or
    /// replace the content.
    /// </summary>
    public virtual byte[] Content { get; protected internal set; }

    /// <summary>
    /// No constructor here sets this, so it stays false unless a subclass assigns it.
    /// </summary>
    public bool IsGlobal { get; protected set; }

    public bool IsLegacy { get; }

    public bool IsInterpretation {
      get { return Category == Strings.InterpretationNotes; }
    }

    public override string ToString() {
      return Category + " - " + Name;
    }
  }
}
