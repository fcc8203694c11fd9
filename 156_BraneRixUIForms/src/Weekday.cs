/*
 * Draws the weekday-name header row of a MonthCalendar. Days rotates the culture's day names so
 * the first day of the week comes first. Paint fills a light background strip, draws a bottom line
 * and lays out seven centred cells, each Month.DW wide and separated by the calendar's PADDING.
 * The owner sets Rectangle; Contains tests it against other bounds for overlap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms {
    public class Weekday {
        private MonthCalendar calendar;
        private Color backcolor;
        private Color foreColor;
        private Rectangle rect;

        public Weekday(MonthCalendar calendar) {
            this.calendar = calendar;
            backcolor = Color.White;
            foreColor = Color.Black;
        }

        internal Rectangle Rectangle {
            get { return rect; }
            set { rect = value; }
        }

        /// <summary>
        /// With FirstDayOfWeek Monday (1), the first loop copies indices 1 to 6 and the second
        /// copies index 0, giving Monday through Sunday.
        /// </summary>
        internal String[] Days {
            get {
                int index = 0;
                String[] days = new String[7];
                days.Initialize();
                int day1 = (int)calendar.CurrentInfo.FirstDayOfWeek;
                String[] dayNames = calendar.CurrentInfo.DayNames;
                for (int i = day1; i < days.Length; i++) {
                    days[index] = dayNames[i];
                    index++;
                }
                for (int j = 0; j < day1; j++) {
                    days[index] = dayNames[j];
                    index++;
                }
                return days;
            }
        }

        internal bool Contains(Rectangle bounds) {
            return rect.IntersectsWith(bounds);
        }

        internal void Paint(Graphics graphics, Font font) {
            int itemsize;
            StringFormat format = new StringFormat();
            Rectangle rc = new Rectangle();
            String[] days = Days;
            Brush back = new SolidBrush(Color.FromArgb(249, 249, 249));
            Brush fore = new SolidBrush(foreColor);

            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;

            graphics.FillRectangle(back, 0, rect.Top, calendar.Width, rect.Height);
            graphics.DrawLine(Pens.LightGray, rect.X, rect.Bottom - 1, rect.Width, rect.Bottom - 1);

            itemsize = (int)calendar.Month.DW;

            // Cell i starts at rect.X + i*itemsize + (i+1)*PADDING; with itemsize 30 and PADDING
            // 2, cell 0 starts at offset 2 and cell 1 at 34.
            for (int i = 0; i < 7; i++) {
                rc.Y = rect.Y;
                rc.Width = itemsize;
                rc.Height = rect.Height;
                rc.X = itemsize * i + rect.X;
                rc.X += (i + 1) * calendar.PADDING;
                // The last cell takes the width left after six cells and eight paddings, minus one
                // pixel, so the row fills rect exactly.
                if (i == 6) {
                    rc.Width = rect.Width - calendar.PADDING * 8 - itemsize * 6 - 1;
                }
                graphics.DrawString(days[i], font, fore, rc, format);
            }

            back.Dispose();
            fore.Dispose();
        }
    }
}
