/*
 * Registers the DFT powerband derived signal with the plugin host. It reports a fixed ID, version
 * 2.0.0, a localized name, a description and the spectral category as a derived filter, and
 * creates new DFTPowerbandSignal instances and their editor.
 */
using System;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.DataEngine.DerivedSignals.UI;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals {
  public sealed class DFTPowerbandSignalPlugin : DerivedSignalPlugin {
    public override Version Version {
      get {
        return new Version(2, 0, 0);
      }
    }
    public override string ID {
      // Matches DFTPowerbandSignal.GetSignalID.
      get { return "BraneRix.DFTPowerband"; }
    }
    public override string Name {
      get { return Strings.DFTPowerbandName; }
    }
    public override DeriveType DerivedType {
      get { return DeriveType.DerivedFilter; }
    }
    public override ISignal CreateSignal() {
      return new DFTPowerbandSignal();
    }
    public override string Category {
      get { return Strings.CategorySpectral; }
    }
    public override string Description {
      get { return Strings.DFTPowerbandDescription; }
    }
    public override System.Windows.Forms.Control CreateEditControl(BraneRix.ComponentModel.IWorkspace workspace) {
      // The workspace is handed to this editor.
      return new DFTPowerBandEditor(workspace);
    }
  }
}
