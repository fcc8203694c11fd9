/*
 * Extends Apnea2 with a read-only Drop value fixed at construction, which XtraHypopneaProcessor
 * fills with the relative drop that qualified the event.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaWithDrop : Apnea2
    {
        private double _Drop;

        public XpneaWithDrop(Lorvitor.ComponentModel.Period period, DateTime extendedFrom, double drop) : base (period, extendedFrom)
        {
            SetDrop(drop);
        }

        public double Drop
        {
            get { return _Drop; }
        }

        private void SetDrop(double value)
        {
            _Drop = value;
        }
    }
}
