using System.Collections;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
  /// <summary>
  /// Provides a custom sorting routine for list view items, ordered by their first column text.
  /// </summary>
  class ListViewItemComparer : IComparer
  {
    public int Compare(object x, object y)
    {
      // Casts throw for non-ListViewItem arguments; comparison is culture-sensitive and
      // case-sensitive.
      return string.Compare(((ListViewItem)x).SubItems[0].Text, ((ListViewItem)y).SubItems[0].Text);
    }
  }
}
