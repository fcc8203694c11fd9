/*
 * Event payload carrying one XpneaInput, built either from an existing input or directly from its
 * parts.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
    public class XpneaInputEventArgs : EventArgs
    {
        public XpneaInputEventArgs( XpneaInput	input )
        {
        	SetInput( input );
        }

        public XpneaInputEventArgs(params DataIndexRange<double>[] parts)
        {
            SetInput(new XpneaInput(parts));
        }

        private	XpneaInput		_input;

        public	XpneaInput	Input
        {
        	get	{ return _input; }
        }
        
        private	void	SetInput( XpneaInput	value )
        {
        	_input = value;
        }
    }
}
