/*
 * Respiratory manager whose base class looks up the application parameter "CAIndex". The base
 * class formats its value and caches its description as the tooltip.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class CAIParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "CAIParameter";
        public override string Label => Properties.Resources.CAI;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "CAIndex";
    }
}
