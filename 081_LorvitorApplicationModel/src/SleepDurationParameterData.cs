/*
 * Carries a sleep-duration parameter's display label, description and TimeSpan value.
 */
using System;

namespace Lorvitor.ApplicationModel
{
    public class SleepDurationParameterData
	{
        public string Label { get; set; }
        public string Description { get; set; }
        public TimeSpan Duration { get; set; }
	}
}
