namespace BraneRix.ComponentModel
{
    using System;

    /// <summary>
    /// Where a data class may be kept: DataContextPersistentAttribute and
    /// DataContextTemporaryAttribute say it.
    /// </summary>
    public enum DataContextState
    {
        PersistentOnly,
        TemporaryOnly
    }

    /// <summary>
    /// Base of the attributes that mark in which data context a class is kept.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public abstract class DataContextAttribute : Attribute
    {
        protected DataContextAttribute(DataContextState state)
        {
            State = state;
        }

        public DataContextState State { get; }
    }
}
