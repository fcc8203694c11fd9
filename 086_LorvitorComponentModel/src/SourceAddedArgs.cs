/*
 * Event data carrying the signal that was added; the property is also settable later.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class SourceAddedArgs:EventArgs
    {
        public SourceAddedArgs(ISignal source)
        {
            this.Source = source;
        }

        public ISignal Source{get;set;}
    }    
}
