/*
 * Respiratory manager whose base class looks up the application parameter "AHILateral". The base
 * class also provides the formatted value and caches the description as the tooltip.
 */
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class AHILateralParameterManager : RespiratoryParameterManagerBase
    {

        public override string Identifier => "AHILateralParamaer";
        public override string Label => Properties.Resources.AHILateral;
        protected override string ToolTip => RespiratoryToolTip;

        protected override string RespiratoryParameterName => "AHILateral";
    }
}
