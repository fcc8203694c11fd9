/*
 * Names the kinds of event as integer codes, with the members numbered upward from zero in the
 * order they are declared.
 */
namespace BraneRix.DataEngine.SomnoStarFileFormat
{
    public enum SomnoStarEventType
    {
        /// <summary>
        /// Set to zero, so a default or unset value is NoEvent; each later member is one more than
        /// the one before it, so CenHypop is 1 and ObsApnea is 6.
        /// </summary>
        NoEvent = 0,
        CenHypop,
        MixHypop,
        ObsHypop,
        CenApnea,
        MixApnea,
        ObsApnea,
        Arousal,
        Awakening,
        Movement,
        PAC,
        PVC,
        UserDefined1,
        UserDefined2,
        Mvmt_Periodic,
        Mvmt_Periodic_Arousal,
        Mvmt_Periodic_Awaken,
        Mvmt_Arousal,
        Mvmt_Awaken,
        Desat,
        PersistantSleep,
        REM_Awakening,
        LightsOut,
        LightsOn,
        MontageChange,
        NPT_T_Up,
        NPT_T_Down,
        NPT_T_Max,
        NPT_T_Zero,
        NPT_Fluctuation,
        NPT_Pulsation,
        EEG_Calibration,
        Limb_Activity,
        Snoring,
        Brady,
        Tachy,
        EsopH,
        CheyneStokes,
        PeriodicBreathing,
        Feeding,
        HypoVent,
        Asystole,
        Sinus_Tachy,
        Narrow_Complex_Tachy,
        Wide_Complex_Tachy,
        Atrial_Fibr,
        UserDefined_Arrythmia,
        ALMA,
        EFM,
        Bruxism,
        RBD,
        /// <summary>
        /// Value 51; adding a member anywhere above shifts this code and every code after the
        /// insertion point.
        /// </summary>
        LastEvent
    }
}
