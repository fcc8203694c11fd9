/*
 * Carries the day number and mouse button of a weekday-header click; the default constructor gives
 * day 0 and the left button.
 */
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms {
    public class WeekdayClickEventArgs : EventArgs {
        private int day;
        private MouseButtons buttons;

        public WeekdayClickEventArgs() {
            this.buttons = MouseButtons.Left;
        }

        public WeekdayClickEventArgs(int day, MouseButtons button) {
            this.day = day;
            this.buttons = button;
        }

        public int Day {
            get { return day; }
        }

        public MouseButtons Button {
            get { return buttons; }
        }
    }
}
