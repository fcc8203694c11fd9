/*
 * A versioned revision with owner, creation date and content, comparable to other revisions.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IRevision: IComparable<IRevision>
    {
        int Version { get; }
        
        string Owner { get; }
        
        DateTime DateCreated { get; }

        IRevisionContent Content { get; }
    }
}
