/*
 * Event arguments with one settable bring-to-front flag, which is false unless set.
 */
using System;

namespace Lorvitor.ApplicationModel
{
    public class ManipulateWindowArgs : EventArgs
    {
        public bool BringToFrontRequested { get; set; }

        public ManipulateWindowArgs() 
        {
        
        }
    }
}
