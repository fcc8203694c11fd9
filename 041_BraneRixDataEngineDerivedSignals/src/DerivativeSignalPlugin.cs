/*
 * Registers the derivative derived signal with the plugin host. It reports a fixed ID, version
 * 2.0.0, a localized name and the general category as a plain derived signal, and creates new
 * DerivativeSignal instances on request.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.Resources;
using System.Windows.Forms;
using BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals {
  public sealed class DerivativeSignalPlugin : DerivedSignalPlugin {

    public override Version Version {
      get {
        return new Version(2, 0, 0);
      }
    }

    public override string ID {
      get { return "BraneRix.DerivativeSignal"; }
    }

    public override string Name {
      get { return Strings.Derivative; }
    }

    public override DeriveType DerivedType {
      get { return DeriveType.DerivedSignal; }
    }


    public override ISignal CreateSignal() {
      return new DerivativeSignal();
    }

    public override string Category {
      get { return Strings.CategoryGeneral; }
    }

    public override System.Windows.Forms.Control CreateEditControl(BraneRix.ComponentModel.IWorkspace workspace) {
      // A generic editor with no settings is returned, and the workspace is not used.
      return new NoSettingsEditor();
    }
  }
}
