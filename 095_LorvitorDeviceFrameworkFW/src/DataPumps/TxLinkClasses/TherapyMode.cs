// Written for this build (in no part), from its callers (TxLinkData, TxLinkSettings, 147's TxLink device): the flow
// generator's therapy modes, as its TxMode setting names them.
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
