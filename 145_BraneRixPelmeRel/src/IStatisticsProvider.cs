/*
 * Declares one internal contract: receiving an IStatistics instance through SetStatistics.
 */
namespace BraneRix.PelmeRel
{
    internal interface IStatisticsProvider
    {
        void SetStatistics(Lorvitor.ComponentModel.IStatistics stats);
    }
}
