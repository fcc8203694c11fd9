/*
 * Registers the variance derived signal with the plugin system by reporting a fixed ID, version,
 * localized name, statistical category and read-point dependence. It also builds a new
 * VarianceSignal on each request.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class VarianceSignalPlugin : DerivedSignalPlugin
    {
        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }
        public override string ID
        {
            get { return "BraneRix.VarianceSignal"; }
        }
        public override string Name
        {
            get { return Resources.Strings.VariancePluginName; }
        }
        public override DeriveType DerivedType
        {
            get { return DeriveType.ReadpointDependent; }
        }

        public override ISignal CreateSignal()
        {
            return new VarianceSignal();
        }
        public override string Category
        {
            get
            {
                return Resources.Strings.CategoryStatistical;
            }
        }
        public override Control CreateEditControl(IWorkspace workspace)
        {
            // The parameterless editor constructor is used here, so no description text reaches
            // the editor, unlike the Z-ratio plugin.
            return new GeneralEpochSignalEditor(); 
        }
    }
}
