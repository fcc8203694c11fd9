// Written from its callers. Derived from its only caller
// (TechNotePanel): a RichTextBox that inserts a field (an RTF field whose instruction holds the
// parameter definition and whose shown result is its label) and sets bold, face or size on the
// selection. Where the selection mixes fonts, the box's own font is the base.
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
  public class RichTextBoxEx : RichTextBox
  {
    /// <summary>Inserts at the caret a field showing label and carrying definition.</summary>
    public void InsertField(string label, string definition)
    {
      SelectedRtf = @"{\rtf1\ansi{\field{\*\fldinst{" + Escape(definition) + @"}}{\fldrslt{" + Escape(label) + @"}}}}";
    }

    public void SetSelectionBold(bool bold)
    {
      var font = SelectionFont ?? Font;
      SelectionFont = new Font(font, bold ? font.Style | FontStyle.Bold : font.Style & ~FontStyle.Bold);
    }

    public void SetSelectionFont(string face)
    {
      var font = SelectionFont ?? Font;
      SelectionFont = new Font(face, font.Size, font.Style);
    }

    public void SetSelectionSize(int size)
    {
      var font = SelectionFont ?? Font;
      SelectionFont = new Font(font.FontFamily, size, font.Style);
    }

    private static string Escape(string text)
    {
      return (text ?? string.Empty).Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}");
    }
  }
}
