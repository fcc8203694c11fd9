/*
 * Registers the FIR filter as a derived-signal plugin. It reports a fixed ID, version 2.0.0, and a
 * localized name, category and description. It marks the result as derived per sample, and hands
 * out a new FIRFilterSignal and a new FIrFilterEditor on each request.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using Constants = BraneRix.DataEngine.DerivedSignals.Constants;
using BraneRix.DataEngine.DerivedSignals.Properties;
using Strings = BraneRix.DataEngine.DerivedSignals.Resources.Strings;
using XmlHelper = BraneRix.DataEngine.DerivedSignals.XmlHelper;
using UI=BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class FIRFilterSignalPlugin : DerivedSignalPlugin
    {
        #region ISignalPlugin Members

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.FIRFilterSignal"; }
        }

        public override string Name
        {
            get { return Strings.FIRFilterName; }
        }

        public override DeriveType DerivedType { get { return DeriveType.Sample; } }

        public override ISignal CreateSignal()
        {
            // Each call returns a new signal instance, and the plugin itself keeps no state, so
            // signals made here share nothing through it.
            return new FIRFilterSignal();
        }

        #endregion

        public override string Category
        {
            get { return Strings.CategoryFiltering; }
        }

        public override Control CreateEditControl(IWorkspace workspace)
        {
            // The workspace argument is not read; every call builds a fresh editor control.
            return new UI.FIrFilterEditor();
        }

        public override string Description
        {
            get { return Strings.FIRFilterDescription; }
        }
    }
}
