/*
 * Event payload carrying one Apnea2, set at construction and read-only afterwards.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaEventArgs : EventArgs
    {
        public	XpneaEventArgs( Apnea2	xpnea )
        {
        	SetXpnea( xpnea );
        }

        private	Apnea2		_xpnea;

        public	Apnea2	Xpnea
        {
        	get	{ return _xpnea; }
        }
        
        private	void	SetXpnea( Apnea2	value )
        {
        	_xpnea = value;
        }
    }
}
