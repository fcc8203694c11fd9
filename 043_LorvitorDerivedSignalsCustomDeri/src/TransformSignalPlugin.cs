/*
 * Registers TransformSignal with the host as a standard derived signal in the transform category,
 * version 2.0.0. Each CreateSignal call returns a new TransformSignal, and each CreateEditControl
 * call returns a new TransformEditor for changing its settings.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;
using System;
using System.Windows.Forms;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public sealed class TransformSignalPlugin : CustomDerivedSignalPlugin
    {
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
            get { return Strings.TransformPluginName; }
        }

        public override DeriveType DerivedType
        {
            get { return DeriveType.Standard; }
        }

        public override ISignal CreateSignal()
        {
            return new TransformSignal();
        }

        public override string Category
        {
            get { return Strings.CategoryTransform; }
        }

        /// <summary>
        /// The powerbands argument is not used.
        /// </summary>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            return new TransformEditor();
        }
    }
}
