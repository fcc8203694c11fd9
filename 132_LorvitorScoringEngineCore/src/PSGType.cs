namespace Lorvitor.ScoringEngine.Core
{
    /// <summary>
    /// Kinds of sleep study; None is the default value.
    /// </summary>
    public enum PSGType
    {
        None,
        BodySleep,
        PSG,
        SleepAwake,
        NAP, SEL, MWT // written for this build: the study kinds 081's SleepStagesUtilities switches on
    }
}
