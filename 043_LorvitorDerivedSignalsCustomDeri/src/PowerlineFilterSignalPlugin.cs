/*
 * Registers the powerline filter with the host as a standard derived signal in the filtering
 * category. It reports version 2.0.0 and an ID equal to PowerlineFilterSignal's signal ID. Each
 * CreateSignal call returns a new PowerlineFilterSignal, and a PowerlineFilterEditor serves as its
 * edit control.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;
using System;
using System.Windows.Forms;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public sealed class PowerlineFilterSignalPlugin : CustomDerivedSignalPlugin
    {
        public override string Category
        {
            get { return Strings.CategoryFiltering; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.Standard; }
        }

        public override ISignal CreateSignal()
        {
            return new PowerlineFilterSignal();
        }

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.PowerlineFilterSignal"; }
        }

        public override string Name
        {
            get { return Strings.PowerlineFilterPluginName; }
        }

        /// <summary>
        /// The powerbands argument is not used.
        /// </summary>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            return new PowerlineFilterEditor();
        }
    }
}
