/*
 * Registers the plain periodogram signal with the host as a spectral derived signal, with an ID
 * equal to the signal's GetSignalID. CreateSignal returns a new PeriodogramSignal with default
 * settings, and CreateEditControl returns an editor that, unlike the powerbands plugin's editor,
 * takes no workspace.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.UI;
using System.Windows.Forms;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class PeriodogramSignalPlugin : DerivedSignalPlugin
    {
        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.Periodogram"; }
        }

        public override string Name
        {
            get { return Resources.Strings.PeriodogramName; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.Spectral; }
        }

        public override ISignal CreateSignal()
        {
            return new PeriodogramSignal();
        }

        public override string Category
        {
            get { return Resources.Strings.CategorySpectral; }
        }

        public override Control CreateEditControl(IWorkspace workspace)
        {
            return new PeriodogramEditor();
        }
    }
}
