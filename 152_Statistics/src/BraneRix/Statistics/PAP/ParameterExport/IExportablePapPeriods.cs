/*
 * Exposes a named set of periods for export, together with a map of string properties keyed by
 * string.
 */
namespace BraneRix.Statistics.PAP.ParameterExport
{
    using System.Collections.Generic;
    using Lorvitor.ComponentModel;

    public interface IExportablePapPeriods
    {
        Dictionary<string, string> Properties { get; }
        string Name { get; }
        Periods Periods { get; }
    }
}
