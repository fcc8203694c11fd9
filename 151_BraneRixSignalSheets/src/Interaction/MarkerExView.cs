/*
 * Holds a marker together with a rectangle as two settable properties, with no checks or logic of
 * its own.
 */
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;
using View = BraneRix.SignalSheets.Drawing.View;

namespace BraneRix.SignalSheets.Interaction
{
    public class MarkerExView
    {
        public Rectangle Bounds { get; set; }
        public Marker Marker { get; set; }
    }
}
