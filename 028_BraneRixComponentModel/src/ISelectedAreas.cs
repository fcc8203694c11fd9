/*
 * A collection of selected time areas, added by from and to, with change notification.
 */
using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public interface ISelectedAreas
    {
        event EventHandler SelectionsChanged;

        void Clear();
        void Add(DateTime from, DateTime to);

        ISelectedArea[] Items { get; }
    }
}
