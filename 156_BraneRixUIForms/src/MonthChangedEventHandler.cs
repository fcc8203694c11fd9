/*
 * Declares the callback signature used to raise month-changed events with MonthChangedEventArgs.
 */
using System;

namespace BraneRix.UI.Forms {
    public delegate void MonthChangedEventHandler(Object sender, MonthChangedEventArgs e);
}
