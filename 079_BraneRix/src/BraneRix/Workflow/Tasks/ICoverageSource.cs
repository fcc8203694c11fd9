using System;
using BraneRix.DataEngine;
using System.Data.SQLite;

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// Representa uma entidade capaz de fornecer o tempo de Recording de uma Campania
    /// e o tempo estimado para envio
    /// </summary>
    public interface ICoverageSource
    {
        /// <summary>
        /// Both spans are durations; the interface sets no order or range between recording time
        /// and covered time.
        /// </summary>
        System.TimeSpan RecordingSpan { get; }
        System.TimeSpan CoveredSpan { get; }
    }
}
