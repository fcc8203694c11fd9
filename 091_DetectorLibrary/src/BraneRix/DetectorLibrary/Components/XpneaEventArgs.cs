using System;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Carries one finished breathing-pause event to listeners.
    /// </summary>
    public class XpneaEventArgs : EventArgs
    {
        ApneaEvent xpnea;

        public XpneaEventArgs(ApneaEvent xpnea)
        {
            Xpnea = xpnea;
        }

        public ApneaEvent Xpnea
        {
            get { return xpnea; }
            private set { xpnea = value; }
        }
    }
}
