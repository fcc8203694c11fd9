/*
 * Event data carrying one workflow protocol, set once by the constructor and read-only to
 * handlers.
 */
using BraneRix.ComponentModel;
using System;

namespace BraneRix.ComponentModel {
    public class WorkflowEventArgs : EventArgs{
        public WorkflowEventArgs(IWorkflowProtocol protocol) {
            Protocol = protocol;        
        }
        public IWorkflowProtocol Protocol {
            get;
            private set;    
        }
    }
}
