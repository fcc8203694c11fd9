/*
 * Carries a sleep-efficiency parameter's display label, description and numeric value.
 */
namespace Lorvitor.ApplicationModel
{
    public class SleepEfficiencyParameterData
    {
        public string Label { get; set; }
        public string Description { get; set; }
        public double Value { get; set; }
    }
}
