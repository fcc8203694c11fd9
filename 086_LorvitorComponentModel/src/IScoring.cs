/*
 * A scoring that adds and removes markers, can be cleared and closed, and is prepared for and
 * cleaned up after an analysis.
 */
using Lorvitor.ComponentModel.Cloud;
using System;

namespace Lorvitor.ComponentModel
{
    public interface IScoring : IAddRemoveMarkers, IAddMarkers, IClearable
    {
        DateTime DateCreated { get; }
        ScoringKey Key { get; }
        void Close();
        void PrepareForAnalysis(AnalysisProtocolMetadata analysisInfo, Expression expression);
        void CleanupAfterAnalysis();
    }
}
