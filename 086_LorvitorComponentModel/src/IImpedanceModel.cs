/*
 * Holds an impedance criterion and reports each finished measurement as a list of values.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IImpedanceModel
    {
        int ImpedanceCriteria { get; set; }
        event EventHandler<List<ImpedanceValue>> ImpedanceMeasurementComplete;
    }
}
