/*
 * Respiratory manager whose base class looks up the application parameter "RDI". The base class
 * formats its value and caches its description as the tooltip.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.PelmeRel.Properties;

namespace BraneRix.PelmeRel.ParameterManagers.Respiratory
{
    public class RDIParameterManager : RespiratoryParameterManagerBase
    {
        public override string Identifier => "RDIParameter";
        public override string Label => Properties.Resources.RDI;
        protected override string ToolTip => RespiratoryToolTip;
        protected override string RespiratoryParameterName => "RDI";
    }
}
