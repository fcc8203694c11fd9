/*
 * Declares a collection of selected time ranges that can be cleared, extended and enumerated.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public interface ISelectedAreas
    {
        event System.EventHandler SelectionsChanged;
        
        void Clear();
        void Add(DateTime from, DateTime to);
        ISelectedArea[] Items { get; }
    }
}
