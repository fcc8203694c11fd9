/*
 * Event data that lets a UserClosingTab handler stop a close by setting Cancel.
 */
using System;

namespace Lorvitor.Dalbevik.Docking
{
    public class DockClosingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
