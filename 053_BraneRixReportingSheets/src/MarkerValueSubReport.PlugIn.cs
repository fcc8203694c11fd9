/*
 * Registers the Marker Value report part under a fixed ID, display name, graphs category, version
 * and thumbnail. It creates `MarkerValueSubReport` to render the part and
 * `MarkerValueSubReportEditor` to edit its settings.
 */
using System.ComponentModel;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;

namespace BraneRix.ReportingSheets
{
  public sealed class MarkerValueSubReportPlugin : ReportPartPlugin
  {
    public override string ID
    {
      get { return "BraneRix.ReportPart.MarkerValue"; }
    }

    public override string Name
    {
      get { return "Marker Value"; }
    }

    public override string Category
    {
      get { return Strings.GraphsCategory; }
    }

    public override System.Version Version
    {
      get { return new System.Version(1, 0, 0); }
    }

    public override Image Thumbnail
    {
      get { return Properties.Resources.MarkerValueGraph;  }
    }

    /// <summary>
    /// The workspace argument is not passed on; the report reaches the workspace later through its
    /// `Context`.
    /// </summary>
    public override IReportPart CreateReportPart(IWorkspace workspace)
    {
      return new MarkerValueSubReport();
    }

    public override System.Windows.Forms.Control CreateEditor()
    {
      return new MarkerValueSubReportEditor();
    }
  }
}
