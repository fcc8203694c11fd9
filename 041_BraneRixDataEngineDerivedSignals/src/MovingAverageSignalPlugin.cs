/*
 * Registers the moving-average derived signal with the plugin host. It reports a fixed ID, version
 * 1.0.0, a localized name, the filtering category and an empty description as a plain derived
 * signal, and creates new MovingAverageSignal instances and their editor.
 */
using System;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals {
  public sealed class MovingAverageSignalPlugin : DerivedSignalPlugin {
    public override Version Version {
      get {
        return new Version(1, 0, 0);
      }
    }
    #region IDetectorPlugin Members
    public override string ID {
      // Matches MovingAverageSignal's Schema.SignalID.
      get { return "BraneRix.MovingAverageSignal"; }
    }
    public override string Name {
      get { return Strings.MovingAverage; }
    }
    #endregion

    #region IDerivedSignalPlugin
    public override DeriveType DerivedType {
      get { return DeriveType.DerivedSignal; }
    }

    public override ISignal CreateSignal() {
      return new MovingAverageSignal();
    }

    public override string Category {
      get { return Strings.CategoryFiltering; }
    }

    public override string Description {
      get { return String.Empty; }
    }

    #endregion

    public override Control CreateEditControl(IWorkspace workspace) {
      // The workspace is not passed to the editor.
      return new MovingAverageEditor();
    }
  }
}
