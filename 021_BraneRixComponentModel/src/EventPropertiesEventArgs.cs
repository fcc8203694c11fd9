using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Event arguments for when marker properties have been requested
    /// </summary>
    public class EventPropertiesEventArgs : EventArgs
    {
        public EventPropertiesEventArgs(IEventType type)
        {
            this.EventType = type;
            // Handlers set Cancel to stop the request. Properties stays null until a handler fills
            // it in.
            this.Cancel = false;
        }

        /// <summary>
        /// The type for which the properties have been requested
        /// </summary>
        public IEventType EventType
        {
            get;
            private set;
        }

        /// <summary>
        /// The proeprties of the event type
        /// </summary>
        public MarkerProperty[] Properties
        {
            get;
            set;
        }

        /// <summary>
        /// Optional to cancel the properties request
        /// </summary>      
        public bool Cancel
        {
            get;
            set;
        }
    }
}
