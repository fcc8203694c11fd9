/*
 * Respiratory manager that has the base class read the application parameter "AHIREM". Its
 * description becomes the tooltip after the first successful calculation.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class AHIRemParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "AHIRemParameter";
        public override string Label => Properties.Resources.AHIRem;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "AHIREM";
    }
}
