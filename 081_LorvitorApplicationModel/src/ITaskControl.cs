/*
 * A control bound to a workspace and a data source. RaiseDataSourceChangedEvent lets callers fire
 * DataSourceChanged, and Closing returns a bool.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public interface ITaskControl {
        bool Closing();
        void Apply();
        event EventHandler DataSourceChanged;

        object DataSource { get; set; }
        IWorkspace Workspace { get; set; }

        void RaiseDataSourceChangedEvent();
    }
}
