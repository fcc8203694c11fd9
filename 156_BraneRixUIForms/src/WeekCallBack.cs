/*
 * Declares a callback that maps a DateTime to an integer.
 */
using System;

namespace BraneRix.UI.Forms {
    public delegate int WeekCallBack(System.DateTime time);
}
