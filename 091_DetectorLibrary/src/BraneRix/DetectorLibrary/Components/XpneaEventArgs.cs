using System;

namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Carries one Apnea2 to event handlers. The value is set once in the constructor and cannot be
    /// changed afterwards.
    /// </summary>
    public class XpneaEventArgs : EventArgs
    {
        Apnea2 xpnea;

        public XpneaEventArgs(Apnea2 xpnea)
        {
            Xpnea = xpnea;
        }

        public Apnea2 Xpnea
        {
            get { return xpnea; }
            private set { xpnea = value; }
        }
    }
}
