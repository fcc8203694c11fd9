/*
 * Registers three derived-signal plugins. Each reports version 2.0.0, an ID equal to the
 * GetSignalID string of the signal it creates, a localized name and category, its derivation kind
 * and the editor control to show. The RMS and standard-deviation plugins are epoch statistics that
 * share GeneralEpochSignalEditor. The transform plugin works sample by sample and has its own
 * TransformEditor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.DataEngine.DerivedSignals.UI;
using resx = BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class RMSSignalPlugin : DerivedSignalPlugin
    {
        #region PluginInfo Overrides

        public override Version Version
        {
            // A new Version object is built on each read, so compare versions by value, not by
            // reference.
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.RMSSignal"; }
        }

        public override string Name
        {
            get { return resx.Strings.RMSPluginName; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.GeneralEpoch; }
        }

        /// <summary>
        /// Each call returns a fresh RMSSignal on which Initialize has not yet been called; nothing
        /// is cached or shared between created signals.
        /// </summary>
        public override ISignal CreateSignal() { return new RMSSignal(); }

        public override string Category
        {
            get { return resx.Strings.CategoryStatistical; }
        }

        /// <summary>
        /// Every call constructs a new editor instance, of the same type StdSignalPlugin returns.
        /// </summary>
        public override Control CreateEditControl(IWorkspace workspace) { return new GeneralEpochSignalEditor(); }

        #endregion
    }

    public sealed class StdSignalPlugin : DerivedSignalPlugin
    {
        #region PluginInfo Overrides

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.StdSignal"; }
        }

        public override string Name
        {
            get { return resx.Strings.StdPluginName; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.GeneralEpoch; }
        }

        public override ISignal CreateSignal() { return new StdSignal(); }

        public override string Category
        {
            get { return resx.Strings.CategoryStatistical; }
        }

        public override Control CreateEditControl(IWorkspace workspace) { return new GeneralEpochSignalEditor(); }

        #endregion
    }

    public sealed class TransformSignalPlugin : DerivedSignalPlugin
    {
        #region PluginInfo Overrides

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.TransformSignal"; }
        }

        public override string Name
        {
            get { return resx.Strings.TransformPluginName; }
        }

        public override DeriveType DerivedType
        {
            // This is Sample rather than GeneralEpoch, matching the
            // SetSourceType(SourceType.Sample) call in TransformSignal.OnInitialize.
            get { return DeriveType.Sample; }
        }

        public override ISignal CreateSignal() { return new TransformSignal(); }

        public override string Category
        {
            get { return resx.Strings.CategoryTransform; }
        }

        public override Control CreateEditControl(IWorkspace workspace) { return new TransformEditor(); }

        #endregion
    }
}
