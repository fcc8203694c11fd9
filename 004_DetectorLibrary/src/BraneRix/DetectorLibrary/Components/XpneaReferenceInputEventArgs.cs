/*
 * Event payload carrying one XpneaReferenceInput, set at construction and read-only afterwards.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaReferenceInputEventArgs : EventArgs
    {
    	public XpneaReferenceInputEventArgs( XpneaReferenceInput	input )
        {
        	SetInput( input );
        }

        private	XpneaReferenceInput		_input;

        public	XpneaReferenceInput	Input
        {
        	get	{ return _input; }
        }
        
        private	void	SetInput( XpneaReferenceInput	value )
        {
        	_input = value;
        }
    }
}
