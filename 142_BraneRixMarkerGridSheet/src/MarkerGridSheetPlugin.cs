/*
 * Registers the event grid sheet with the host, and builds each sheet from the workspace and an
 * optional name. As an add-in, it registers the marker column formatting editors and a blank grid
 * template when the application calls Register. Sheet metadata (ID, localized name, version,
 * statistics category, no thumbnail) comes from overridden properties.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.MarkerGridSheet.Formats;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.UI.Core;

namespace BraneRix.MarkerGridSheet
{
  public sealed class MarkerGridSheetPlugin : SheetsPlugin, IAppAddin
  {
    public override string ID => "BraneRix.MarkerGridSheet"; //$NON-NLS-1$

    public override string Name
    {
      get { return Strings.EventGrid; }
    }

    public override System.Version Version => new System.Version(2, 0, 0);

    /// <summary>
    /// Passes an empty name, so this overload gives the same sheet as the named overload called
    /// with string.Empty.
    /// </summary>
    public override ISheet CreateSheet(IWorkspace workspace)
    {
      return new MarkerGridSheet(workspace, string.Empty);
    }

    public override ISheet CreateSheet(IWorkspace workspace, string name)
    {
      return new MarkerGridSheet(workspace, name);
    }

    public override System.Type SheetType => typeof (MarkerGridSheet);

    public override SheetCategory Category => SheetCategory.Statistics;

    public override Image Thumbnail
    {
      // Null means the sheet offers no preview image.
      get { return null; }
    }

    #region IAppAddin Members

    /// <summary>
    /// Registers ten formatting editors, one for each kind of marker column setting, and then adds
    /// the blank grid as a default template. Each editor is created once here and shared for the
    /// life of the application.
    /// </summary>
    public void Register(IApplication application)
    {
      application.FormattingEditors.Register(new MarkerIdentityFormatEditor());
      application.FormattingEditors.Register(new MarkerTextFormatEditor());
      application.FormattingEditors.Register(new MarkerInfoFormatEditor());
      application.FormattingEditors.Register(new MarkerNumberFormatEditor());
      application.FormattingEditors.Register(new MarkerTimeFormatEditor());
      application.FormattingEditors.Register(new MarkerStatisticsFormatEditor());
      application.FormattingEditors.Register(new MarkerSignalFormatEditor());
      application.FormattingEditors.Register(new MarkerFormulaEditor());
      application.FormattingEditors.Register(new MarkerScoringFormatEditor());
      application.FormattingEditors.Register(new MarkerDurationFormatEditor());
      
      application.Templates.AddDefaultTemplate(new BlankMarkerGridTemplate());
    }

    #endregion
  }
}
