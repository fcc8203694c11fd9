/*
 * Declares events raised when markers are added, removed or modified, or when the active marker
 * query changes.
 */
using System;

namespace Lorvitor.ComponentModel.UI
{
    public interface IMarkerChangedService
    {
        event EventHandler<MarkerEventArgs> MarkerAdded;
        event EventHandler<MarkerEventArgs> MarkerRemoved;
        event EventHandler<MarkerModifiedEventArgs> MarkerModified;
        event EventHandler<MarkerQuerySourceChangeEventArgs> ActiveQueryChanged;    
    }
}
