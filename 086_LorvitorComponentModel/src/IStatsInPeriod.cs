using System;

namespace Lorvitor.ComponentModel
{
    // Interface for getting multiple statistics for a period at a time. This will
    // be used convert all incoming requests into a single background request
    // for efficiency
    public interface IStatsInPeriod : IDisposable
    {
    	Period Period { get; }
    	
        /// <summary>
        /// InBed, InAnalysis and Unfiltered are three statistics views over the same Period.
        /// </summary>
        IStatistics InBed { get; }
        IStatistics InAnalysis { get; }
        IStatistics Unfiltered { get; }
		
        void Synchronize();
    }
}
