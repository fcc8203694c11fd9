/*
 * Gives PapStatistics two shortcuts over its per-mode summaries: one flat list for parameter
 * export, and a check for whether any mode produced data. Reading the summaries starts their lazy
 * computation and caching.
 */
using System.Collections.Generic;
using System.Linq;
using BraneRix.Statistics.PAP.ParameterExport;

namespace BraneRix.Statistics.PAP
{
    public static class PapStatisticsExtensions
    {
        public static IEnumerable<IExportablePapPeriods> GetExportableSummaries(this PapStatistics papStatistics)
        {
            // The order is fixed: CPapSummary, BPapSummary, ASVSummary, ASVAutoSummary,
            // AutoSetSummary, CustomPapSummary.
            var result = new List<IExportablePapPeriods>();
            result.AddRange(papStatistics.CPapSummary);
            result.AddRange(papStatistics.BPapSummary);
            result.AddRange(papStatistics.ASVSummary);
            result.AddRange(papStatistics.ASVAutoSummary);
            result.AddRange(papStatistics.AutoSetSummary);
            result.AddRange(papStatistics.CustomPapSummary);
            return result;
        }

        public static bool Any(this PapStatistics papStatistics)
        {
            // Stops at the first mode with data, so later summaries may stay uncomputed. BiPAP is
            // checked through BPapSequence, the unmerged periods, so periods BPapSummary would
            // drop still count here.
            return papStatistics.CPapSummary.Any<CPapPeriods>() || papStatistics.BPapSequence.Any<BiPapPeriod>() ||
                   papStatistics.ASVSummary.Any<ASVPapPeriods>() || papStatistics.ASVAutoSummary.Any<ASVAutoPapPeriods>() ||
                   papStatistics.CustomPapSummary.Any<CustomPapPeriods>() || papStatistics.AutoSetSummary.Any<AutoSetPapPeriods>();
        }
    }
}
