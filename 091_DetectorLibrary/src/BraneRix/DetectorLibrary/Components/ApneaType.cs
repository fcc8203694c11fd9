/*
 * Names three apnea kinds: obstructive (0), central (1), mixed (2).
 */
namespace BraneRix.DetectorLibrary.Components
{
    public enum ApneaType
    {
        Obstructive = 0,
        Central = 1,
        Mixed = 2,
    }
}
