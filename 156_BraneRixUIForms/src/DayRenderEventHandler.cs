/*
 * Declares the callback signature used to raise day-render events with DayRenderEventArgs.
 */
using System;

namespace BraneRix.UI.Forms {
    public delegate void DayRenderEventHandler(Object sender, DayRenderEventArgs e);
}
