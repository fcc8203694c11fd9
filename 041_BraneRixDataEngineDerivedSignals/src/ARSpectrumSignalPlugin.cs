/*
 * Registers the AR spectrum derived signal with the plugin host. It reports a fixed ID, version
 * 2.0.0, a localized name and the spectral category, marks the output as a derived spectrum, and
 * creates new ARSpectrumSignal instances and their settings editor on request.
 */
using System;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals {
  public sealed class ARSpectrumSignalPlugin : DerivedSignalPlugin {
    public override Version Version {
      get {
        return new Version(2, 0, 0);
      }
    }
    public override string ID {
      // Same ID string that ARSpectrumSignal.GetSignalID returns.
      get { return "BraneRix.ARSpectrum"; }
    }
    public override string Name {
      get { return Strings.ARSpectrumName; }
    }

    public override DeriveType DerivedType {
      get { return BraneRix.ComponentModel.DeriveType.DerivedSpectrum; }
    }
    public override ISignal CreateSignal() {
      return new ARSpectrumSignal();
    }
    public override string Category {
      get { return Strings.CategorySpectral; }
    }

    public override System.Windows.Forms.Control CreateEditControl(BraneRix.ComponentModel.IWorkspace workspace) {
      // The workspace is not passed on; the editor is created without it.
      return new ARSpectrumEditor();
    }
  }
}
