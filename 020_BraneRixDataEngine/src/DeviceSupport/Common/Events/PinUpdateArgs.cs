namespace BraneRix.DataEngine.DeviceSupport.Common.Events
{
    using System;

    /// <summary>
    /// Reports the authentication state and whether a PIN is required, both fixed at construction.
    /// </summary>
    public class PinUpdateArgs : EventArgs
    {
        public PinUpdateArgs(bool isAuthenticated, bool needsPin)
        {
            this.IsAuthenticated = isAuthenticated;
            this.NeedsPin = needsPin;
        }

        public bool IsAuthenticated { get; private set; }
        
        public bool NeedsPin { get; private set; }
    }
}
