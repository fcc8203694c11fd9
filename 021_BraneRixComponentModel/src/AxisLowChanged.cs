/*
 * Handler signature taking two TimeSpan values, oldSpan first and span second.
 */
using System;

namespace BraneRix.ComponentModel
{
    public delegate void AxisLowChanged(TimeSpan oldSpan, TimeSpan span);
}
