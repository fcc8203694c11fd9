// Written from its caller MonthCalendar, in Month.cs: new Header(calendar), the four paging request
// events, Layout, IntersectsWith, Draw, InteractionHokey, MouseMoveHokey and Dispose); the class is in no part.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// The top strip of a MonthCalendar: the shown month and year in the middle, and paging buttons
    /// "&lt;&lt;" (previous year), "&lt;" (previous month), "&gt;" (next month) and "&gt;&gt;" (next year). A left click on a
    /// button raises its request; the button under the mouse is drawn highlighted.
    /// </summary>
    public class Header : IDisposable
    {
        private static readonly string[] ButtonTexts = { "<<", "<", ">", ">>" };
        private readonly MonthCalendar _calendar;
        private readonly Font _titleFont = new Font("Tahoma", 9.75F, FontStyle.Bold);
        private Rectangle _rectangle;
        private int _hotButton = -1;

        public Header(MonthCalendar calendar)
        {
            _calendar = calendar;
        }

        public event EventHandler PreviousYearRequest;
        public event EventHandler PreviousMonthRequest;
        public event EventHandler NextMonthRequest;
        public event EventHandler NextYearRequest;

        internal void Layout(Rectangle rectangle)
        {
            _rectangle = rectangle;
        }

        internal bool IntersectsWith(Rectangle rectangle)
        {
            return _rectangle.IntersectsWith(rectangle);
        }

        /// <summary>Buttons 0 and 1 sit at the left, 2 and 3 at the right, each as wide as the strip is high.</summary>
        private Rectangle ButtonRectangle(int index)
        {
            int size = _rectangle.Height;
            int x = index < 2 ? _rectangle.Left + index * size : _rectangle.Right - (4 - index) * size;
            return new Rectangle(x, _rectangle.Top, size, size);
        }

        private int ButtonAt(Point point)
        {
            for (int i = 0; i < ButtonTexts.Length; i++)
            {
                if (ButtonRectangle(i).Contains(point))
                    return i;
            }
            return -1;
        }

        internal void Draw(Graphics graphics)
        {
            graphics.FillRectangle(Brushes.White, _rectangle);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                DateTime shown = _calendar.Month.MonthStart;
                graphics.DrawString(_calendar.GetMonthsNameFromInt(shown.Month) + " " + shown.Year, _titleFont, Brushes.Black, _rectangle, format);
                for (int i = 0; i < ButtonTexts.Length; i++)
                {
                    Rectangle button = ButtonRectangle(i);
                    if (i == _hotButton)
                    {
                        using (var hot = new SolidBrush(Color.FromArgb(224, 232, 246)))
                        {
                            graphics.FillRectangle(hot, button);
                        }
                    }
                    graphics.DrawString(ButtonTexts[i], _calendar.Month.DateFont, Brushes.Black, button, format);
                }
            }
            graphics.DrawLine(Pens.LightGray, _rectangle.Left, _rectangle.Bottom - 1, _rectangle.Right, _rectangle.Bottom - 1);
        }

        internal void InteractionHokey(Point position, MouseButtons buttons, int clicks)
        {
            if (buttons != MouseButtons.Left || !_rectangle.Contains(position))
                return;
            switch (ButtonAt(position))
            {
                case 0: PreviousYearRequest?.Invoke(this, EventArgs.Empty); break;
                case 1: PreviousMonthRequest?.Invoke(this, EventArgs.Empty); break;
                case 2: NextMonthRequest?.Invoke(this, EventArgs.Empty); break;
                case 3: NextYearRequest?.Invoke(this, EventArgs.Empty); break;
            }
        }

        internal void MouseMoveHokey(Point position)
        {
            int hot = _rectangle.Contains(position) ? ButtonAt(position) : -1;
            if (hot != _hotButton)
            {
                _hotButton = hot;
                _calendar.Invalidate(_rectangle);
            }
        }

        public void Dispose()
        {
            _titleFont.Dispose();
        }
    }
}
