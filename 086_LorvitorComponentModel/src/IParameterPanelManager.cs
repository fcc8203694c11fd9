/*
 * Tracks which parameter identifiers are enabled on the panel, with add and remove, and raises
 * ParameterChanged when their visibility changes.
 */
using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public interface IParameterPanelManager
    {
        event EventHandler<ParameterPanelVisibilityChangedArgs> ParameterChanged;
        IEnumerable<string> GetEnabled();
        bool IsEnabled(string identifier);
        void Add(string identifier);
        void Remove(string identifier);
    }
}
