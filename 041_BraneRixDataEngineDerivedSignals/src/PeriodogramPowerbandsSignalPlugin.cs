/*
 * Registers the periodogram powerbands signal with the host as a spectral derived signal. Its ID
 * is the same string the signal returns from GetSignalID. CreateSignal yields a new signal holding
 * the constructor's five default bands, CreateEditControl builds an editor bound to the given
 * workspace, and HasAdvancedProperties reports true.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.UI;
using System.Windows.Forms;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class PeriodogramPowerbandsSignalPlugin : DerivedSignalPlugin
    {
        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.PeriodogramPowerbands"; }
        }

        public override string Name
        {
            get { return Resources.Strings.PeriodogramPowerbandsName; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.Spectral; }
        }

        public override ISignal CreateSignal()
        {
            return new PeriodogramPowerbandsSignal();
        }

        public override string Category
        {
            get { return Resources.Strings.CategorySpectral; }
        }

        public override Control CreateEditControl(IWorkspace workspace)
        {
            return new PeriodogramPowerBandsEditor(workspace);
        }

        public override bool HasAdvancedProperties
        {
            get { return true; }
        }
    }
}
