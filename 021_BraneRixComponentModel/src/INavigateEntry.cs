/*
 * Exposes a plain Click event that carries no extra event data.
 */
#region Namespace references

using System;

#endregion

namespace BraneRix.ComponentModel
{
    public interface INavigateEntry
    {
        event EventHandler Click;
    }
}
