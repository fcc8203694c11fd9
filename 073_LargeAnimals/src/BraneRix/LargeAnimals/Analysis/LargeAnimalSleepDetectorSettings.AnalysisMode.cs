// Written from its callers: the sensitivity modes the settings keep and SleepStaging weighs
// (Low 0.5, LowMed 0.75, HighMed 1.25, High 1.5; the others, a medium setting among them, 1.0). The settings store a mode
// by its number, Absolute (0) by default.
namespace BraneRix.LargeAnimals.Analysis
{
    public partial class LargeAnimalSleepDetectorSettings
    {
        internal enum AnalysisMode
        {
            Absolute,
            Low,
            LowMed,
            Medium,
            HighMed,
            High
        }
    }
}
