/*
 * Registers the Z-ratio derived signal with the plugin system. It reports version 2.0.0, a
 * localized name, the spectral category and read-point dependence, and creates a new ZRatioSignal
 * on each call.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class ZRatioSignalPlugin : DerivedSignalPlugin
    {
        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }
        public override string ID
        {
            // Matches ZRatioSignal.GetSignalID, so plugin and signal share one identifier.
            get { return "BraneRix.ZRatioSignal"; }
        }
        public override string Name
        {
            get { return Resources.Strings.ZRatioPluginName; }
        }
        public override DeriveType DerivedType
        {
            get { return DeriveType.ReadpointDependent; }
        }

        public override ISignal CreateSignal()
        {
            return new ZRatioSignal();
        }

        public override string Category => Resources.Strings.CategorySpectral;

        public override Control CreateEditControl(IWorkspace workspace)
        {
            // The description constructor passes the Z-ratio text to the base editor, unlike the
            // variance plugin.
            return new GeneralEpochSignalEditor(Resources.Strings.ZRatioDescription);
        }
    }
}
