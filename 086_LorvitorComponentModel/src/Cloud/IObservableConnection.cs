/*
 * Declares four events a connection raises: authentication completion, scoring out of sync,
 * connection status changes and cloud information updates.
 */
using System;

namespace Lorvitor.ComponentModel.Cloud
{
    public interface IObservableConnection
    {
        event EventHandler AuthenticationComplete;
        event EventHandler ScoringIsOutOfSync;
        event EventHandler<ConnectionChangedEventArgs> ConnectionStatusChanged;
        event EventHandler<ICloudInformationEventArgs> CloudInformationUpdate;
    }
}
