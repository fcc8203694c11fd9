/*
 * Holds one snippet's label, file path and category, and loads its RTF text from that path on
 * demand; label, path and global flag can change after construction while the category stays
 * fixed.
 */
using System;

namespace BraneRix.TXReportingSheets
{
  public class Snippet
  {
    private string _label;
    private string _categoryLabel;
    private string _path;
    private bool _isGlobal;
    public Snippet(string label, string path, string categoryLabel)
    {
      _path = path;
      _label = label;
      _categoryLabel = categoryLabel;
    }

    public Snippet()
    {
      _path = string.Empty;
      _label = string.Empty;
      _categoryLabel = string.Empty;
    }

    public bool IsGlobal
    {
      get { return _isGlobal; }
      set { _isGlobal = value; }
    }

    public string Label
    {
      get { return _label; }
      set { _label = value; }
    }

    /// <summary>
    /// True only when the category label exactly equals the interpretation-notes string.
    /// </summary>
    public bool IsIntepretation
    {
      get { return _categoryLabel == CommonStrings.Strings.InterpretationNotes; }
    }

    public string CategoryLabel
    {
      get { return _categoryLabel; }
    }

    public string Path
    {
      get { return _path; }
      set { _path = value; }
    }

    /// <summary>
    /// Reads the file again on every access; an empty path or any read failure yields an empty
    /// string.
    /// </summary>
    public string Content
    {
      get
      {
        try
        {
          if (string.IsNullOrEmpty(Path))
            return String.Empty;
          return BraneRix.ReportEngine.TXUtil.ReadRtfFile(Path);
        }
        catch
        {
          return string.Empty;
        }
      }
    }
  }
}
