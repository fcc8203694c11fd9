/*
 * Makes an abstract formatting editor that handles only marker grid columns: CanEditObject accepts
 * a MarkerColumn only when the subclass's IsVisible approves it, and remembers that column as
 * ActiveColumn for the editor's UI and ApplyChanges.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.UI;

namespace BraneRix.MarkerGridSheet
{
  public abstract class MarkerGridEditor : IFormattingEditor
  {
    #region IFormattingEditor Members
    /// <summary>
    /// Set only by CanEditObject, so it holds the last MarkerColumn offered, even one that
    /// IsVisible turned down.
    /// </summary>
    private MarkerColumn _activeColumn;
    protected abstract bool IsVisible(MarkerColumn column);

    public MarkerColumn ActiveColumn
    {
      get { return _activeColumn; }
    }

    public virtual void UpdateUI()
    {
    }

    /// <summary>
    /// Any other object returns false and leaves the stored column as it was.
    /// </summary>
    public bool CanEditObject(object editObject)
    {
      if (editObject is MarkerColumn)
      {
        _activeColumn = editObject as MarkerColumn;
        return IsVisible(_activeColumn);
      }
      return false;
    }

    public abstract string Name { get; }
    public abstract void ApplyChanges();
    public abstract UserControl CreateUI(IWorkspace workspace);
    #endregion
  }
}
