namespace BraneRix.ComponentModel
{
    /// <summary>Defines calculate event start time relation type</summary>
    public enum StartRelation
    {
        /// <summary>Any tick event. A tick event but not on the valid time slot defined by stride start.</summary>
        Any,

        /// <summary>A tick event that is within the valid time slot defined by stride start.</summary>
        StartsAfter
    }
}
