/*
 * Respiratory manager that has the base class read the application parameter "AHISupine". Its
 * description becomes the tooltip after the first successful calculation.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class AHISupineParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "AHISupineParameter";
        public override string Label => Properties.Resources.AHISupine;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "AHISupine";
    }

}
