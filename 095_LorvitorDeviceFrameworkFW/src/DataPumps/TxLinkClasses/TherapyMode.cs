// The flow generator's therapy modes, as its TxMode setting names them, written from their callers.
using System;

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses
{
    [Serializable]
    public enum TherapyMode
    {
        UNKNOWN, CPAP, AutoCPAP, SnoreseekCPAP, BiLevelST, BiLevelST_T, ConstantIPAPBiLevel, ASV, ASVAuto, AVAPS,
        EASY_BREATHE, INTELLIGENT_BILEVEL, INTELLIGENT_BILEVEL_TEST
    }
}
