/*
 * Exposes a Cleared event for objects whose contents can be emptied.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IClearable
    {
        event EventHandler Cleared;
    }
}
