/*
 * Argument keys shared by association rules; ChangeEventRule reads InputEvents and OutputEvents
 * using the same literal text.
 */
namespace BraneRix.DataEngine.Associations
{
    public static class AssociationsConstants
    {
        public const string INPUT_EVENTS = "InputEvents";
        public const string OUTPUT_EVENTS = "OutputEvents";
        public const string EVENT_RELATION = "EventRelation";
    }
}
