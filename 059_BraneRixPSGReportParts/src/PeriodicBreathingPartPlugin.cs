/*
 * Registers a respiratory-category report part plugin that builds a new
 * PeriodicBreathingReportPart on each request and reports a fixed ID, name and version, with no
 * thumbnail or editor.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary;
using BraneRix.ParameterLibrary;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;

namespace BraneRix.PSGReportParts
{
  #region Source

  public sealed class PeriodicBreathingPartPlugin : ReportPartPlugin
  {
    #region Public Interface

    public override string Category
    {
      get
      {
        return Strings.CategoryRespiratory;
      }
    }

    public override System.Drawing.Image Thumbnail
    {
      get
      {
        // No thumbnail image is supplied.
        return null;
      }
    }

    /// <summary>
    /// The workspace argument is unused, and each call returns a separate part instance.
    /// </summary>
    public override IReportPart CreateReportPart(IWorkspace workspace)
    {
      return new PeriodicBreathingReportPart();
    }

    #endregion // Public Interface

    #region Plugin Implementation

    public override string ID
    {
      get
      {
        // Fixed identifier string that is returned unchanged on every call.
        return "BraneRix.ReportPart.PeriodicBreathing";
      }
    }

    public override string Name
    {
      get
      {
        return "Cheyne Stokes";
      }
    }

    public override System.Version Version
    {
      get
      {
        return new System.Version(1, 0, 0);
      }
    }

    public override Control CreateEditor()
    {
      // No editor control is provided.
      return null;
    }

    #endregion // Plugin Implementation
  }
  #endregion
}
