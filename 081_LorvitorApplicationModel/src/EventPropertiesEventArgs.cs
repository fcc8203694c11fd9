using Lorvitor.ComponentModel;
using System;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Contains data from an EventPropertiesEventHandler.
    /// </summary>
    public class EventPropertiesEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventPropertiesEventArgs"/> class using the specified <see cref="IEventType"/>.
        /// </summary>
        /// <param name="type">An <see cref="IEventType"/> object.</param>
        public EventPropertiesEventArgs(IEventType type)
        {
            EventType = type;
            // Handlers set Cancel to true to discard the new properties.
            Cancel = false;
        }

        /// <summary>
        /// Gets the event type information, detailing if this properties object
        /// is to be applied for a single event of a given family or an entire group.
        /// </summary>
        public IEventType EventType { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating that the new marker properties are to be discarded.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets the new MarkerProperties object held in this event properties event args.
        /// </summary>
        public MarkerProperty[] Properties { get; set; }
    }
}
