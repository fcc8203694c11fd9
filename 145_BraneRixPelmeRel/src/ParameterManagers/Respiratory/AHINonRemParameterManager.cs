/*
 * Respiratory manager that has the base class read the application parameter "AHINonREM". Its
 * description becomes the tooltip after the first successful calculation.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class AHINonRemParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "AHINonRemParameter";
        public override string Label => Properties.Resources.AHINonRem;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "AHINonREM";
    }
}
