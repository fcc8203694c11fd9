/*
 * Registers the RMS signal with the host as a slow derived signal in the statistical category,
 * version 2.0.0. Its ID matches RMSSignal.GetSignalID, each CreateSignal call returns a new
 * RMSSignal, and the general epoch editor serves as its edit control.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;
using System;
using System.Windows.Forms;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public sealed class RMSSignalPlugin : CustomDerivedSignalPlugin
    {
        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.RMSSignal"; }
        }

        public override string Name
        {
            get { return Strings.RMSPluginName; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.Slow; }
        }

        public override ISignal CreateSignal()
        {
            return new RMSSignal();
        }

        public override string Category
        {
            get { return Strings.CategoryStatistical; }
        }

        /// <summary>
        /// The powerbands argument is not used; every epoch statistic here uses the same general
        /// editor.
        /// </summary>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            return new GeneralEpochSignalEditor();
        }
    }
}
