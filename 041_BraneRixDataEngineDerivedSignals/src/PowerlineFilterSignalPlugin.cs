/*
 * Registers the powerline filter with the plug-in system. It supplies the category, name,
 * identifier and version, creates PowerlineFilterSignal instances, and provides
 * PowerlineFilterEditor as the edit control.
 */
using System;
using System.ComponentModel;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Property;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
  public sealed class PowerlineFilterSignalPlugin : DerivedSignalPlugin
  {
    #region Access to Properties

    public override string Category
    {
      get
      {
        return Strings.CategoryFiltering;
      }
    }

    public override DeriveType DerivedType
    {
      get { return DeriveType.Multiple; }
    }

    #endregion // Access to Properties

    #region Public Methods

    public override ISignal CreateSignal()
    {
      return new PowerlineFilterSignal();
    }

    #endregion // Public Methods

    #region Plug-in Overrides

    public override Version Version
    {
      get { return new Version(2, 0, 0); }
    }

    public override string ID
    {
      // This string equals the SignalID that PowerlineFilterSignal.GetSignalID returns, so the
      // plug-in and its signals report the same identifier.
      get { return "BraneRix.PowerlineFilterSignal"; }
    }

    public override string Name
    {
      get { return Strings.PowerlineFilterPluginName; }
    }

    #endregion // Plug-in Overrides

    public override System.Windows.Forms.Control CreateEditControl(IWorkspace workspace)
    {
      // The workspace argument is not used, and each call returns a new editor.
      return new PowerlineFilterEditor();
    }
  }
}
