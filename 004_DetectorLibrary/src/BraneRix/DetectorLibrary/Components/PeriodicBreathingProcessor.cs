/*
 * Declares a public class that has no fields, methods or events.
 */
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class PeriodicBreathingProcessor
    {
    }
}
