/*
 * Declares the callback signature used to raise weekday click events.
 */
using System;

namespace BraneRix.UI.Forms {
    public delegate void WeekdayClickEventHandler(Object sender, WeekdayClickEventArgs e);
}
