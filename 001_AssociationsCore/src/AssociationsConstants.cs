/*
 * Holds shared names and defaults for the association rules: the argument ids a change-event rule
 * reads, the default association windows in seconds, and the arousal types that the rules may
 * relabel and that feed the spontaneous rule.
 */
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace Associations.Core
{
    public static class AssociationsConstants
    {
        public const string INPUT_EVENTS = "InputEvents";
        public const string OUTPUT_EVENTS = "OutputEvents";
        public const string EVENT_RELATION           = "EventRelation";

        public const double DefaultArousalAssociationDuration = 5.0;
        public const double DefaultPlmAssociationDuration = 0.5;
        public const double DefaultLmAssociationDuration = 0.5;

        public static List<IFilterDef> DefaultArousalsToAssociate = new List<IFilterDef>
        {
            FullTypes.Arousal.Respiratory,
            FullTypes.Arousal.PLM,
            FullTypes.Arousal.LimbMovement,
            FullTypes.Arousal.Spontaneous,
            FullTypes.Arousal.Default
        };
    }
}
