/*
 * Draws a six-week month grid of recording entries inside a user control and turns mouse, keyboard
 * and header requests into month changes and entry selection. MonthCalendar owns the header, the
 * weekday strip and a Month, stacks them top to bottom in its LayoutEx, and passes paint, mouse
 * and key events on to them. Month keeps 42 DayItem cells: its LayoutEx gives each cell a
 * rectangle and LayoutDays gives each cell a date, so any change of MonthStart must be followed by
 * LayoutDays before the next paint. Selection and hover go through the SelectedEntry and
 * FocusEntry setters, which invalidate the control and, for selection, raise
 * SelectedRecordingChanged. MonthCalendar.Entries and Indexer supply the data that every cell
 * draws from.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// Holds the day grid for the displayed month; the 42 cells live as long as the object, and
    /// only their dates and rectangles change.
    /// </summary>
    public class Month
    {
        /// <summary>
        /// Backing delegate for SelectedRecordingChanged, which the SelectedEntry setter raises.
        /// </summary>
        private EventHandler selectedRecordingChanged;
        /// <summary>
        /// Backing delegate for OpenSelectedRecording, which OpenRecording raises on Return or on a
        /// double click.
        /// </summary>
        private EventHandler openSelectedRecording;

        internal MonthCalendar calendar;
        /// <summary>
        /// First day of the displayed month; LayoutDays places the grid around it, and SelectNext
        /// and SelectPrevious use it as their search bound.
        /// </summary>
        private DateTime monthStart;
        private Font dateFont;
        private Font boldDateFont;
        /// <summary>
        /// Area of the control that MonthCalendar.LayoutEx gives to the grid; hit tests and the
        /// cell layout are measured inside it.
        /// </summary>
        private Rectangle clientRectangle;
        /// <summary>
        /// Cells in row-major order, so index = row * 7 + column across six rows of seven.
        /// </summary>
        internal DayItem[] items;
        private RecordingEntry selectedEntry;
        private RecordingEntry focusingEntry;
        /// <summary>
        /// Cell width and height in pixels, set by LayoutEx and zero until it runs.
        /// </summary>
        private float dw = 0;
        private float dh = 0;

        /// <summary>
        /// Creates the two fonts and the 42 cells; the fonts are released only by Dispose.
        /// </summary>
        public Month(MonthCalendar calendar)
        {
            this.calendar = calendar;
            this.dateFont = new Font("Tahoma", 8.0F);
            this.boldDateFont = new Font("Tahoma", 8.0F, FontStyle.Bold);
            this.items = new DayItem[42];

            // Six full weeks of seven days, enough for any month whatever weekday it begins on.
            for (int i = 0; i < 42; i++)
            {
                this.items[i] = new DayItem();
                this.items[i].Draw(this);
            }
        }

        /// <summary>
        /// Custom add and remove accessors, so that handlers subscribed from several threads at
        /// once are not lost.
        /// </summary>
        public event EventHandler SelectedRecordingChanged
        {
            add
            {
                EventHandler eventhandler;
                EventHandler eventhandler1 = selectedRecordingChanged;
                // Reads the current list, builds the combined list and swaps it in only if the
                // field still holds what was read; if another thread changed it in between, the
                // loop retries with the newer value.
                do
                {
                    eventhandler = eventhandler1;
                    EventHandler eventhandler2 = (EventHandler)Delegate.Combine(eventhandler, value);
                    eventhandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref selectedRecordingChanged, eventhandler2, eventhandler);
                }
                while ((object)eventhandler1 != (object)eventhandler);
            }
            remove
            {
                EventHandler eventhandler;
                EventHandler eventhandler1 = selectedRecordingChanged;
                // Same retry loop as add, using Delegate.Remove.
                do
                {
                    eventhandler = eventhandler1;
                    EventHandler eventhandler2 = (EventHandler)Delegate.Remove(eventhandler, value);
                    eventhandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref selectedRecordingChanged, eventhandler2, eventhandler);
                }
                while ((object)eventhandler1 != (object)eventhandler);
            }
        }

        /// <summary>
        /// Same lock-free pattern as SelectedRecordingChanged.
        /// </summary>
        public event EventHandler OpenSelectedRecording
        {
            add
            {
                EventHandler eventhandler;
                EventHandler eventhandler1 = openSelectedRecording;
                do
                {
                    eventhandler = eventhandler1;
                    EventHandler eventhandler2 = (EventHandler)Delegate.Combine(eventhandler, value);
                    eventhandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref openSelectedRecording, eventhandler2, eventhandler);
                }
                while ((object)eventhandler1 != (object)eventhandler);
            }
            remove
            {
                EventHandler eventhandler;
                EventHandler eventhandler1 = openSelectedRecording;
                do
                {
                    eventhandler = eventhandler1;
                    EventHandler eventhandler2 = (EventHandler)Delegate.Remove(eventhandler, value);
                    eventhandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref openSelectedRecording, eventhandler2, eventhandler);
                }
                while ((object)eventhandler1 != (object)eventhandler);
            }
        }

        /// <summary>
        /// Releases the two fonts; MonthCalendar.Dispose calls this, and DateFont and BoldDateFont
        /// cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            this.dateFont.Dispose();
            this.boldDateFont.Dispose();
        }

        internal MonthCalendar Calendar
        {
            get { return calendar; }
        }

        internal DateTime MonthStart
        {
            get { return monthStart; }
            set { monthStart = value; }
        }

        internal Rectangle ClientRectangle
        {
            get { return clientRectangle; }
            set { clientRectangle = value; }
        }

        internal float DW
        {
            get { return dw; }
        }

        internal float DH
        {
            get { return dh; }
        }

        public Font DateFont
        {
            get { return dateFont; }
        }

        public Font BoldDateFont
        {
            get { return boldDateFont; }
        }

        /// <summary>
        /// Handles a mouse press passed on from MonthCalendar.OnMouseDown: the entry under the
        /// point in the hit cell becomes the selection, and the second click of a double click also
        /// raises OpenSelectedRecording.
        /// </summary>
        internal void InteractionHokey(Point clickPosition, MouseButtons buttons, int clicks)
        {
            // Points outside the grid are rejected before any cell is tested.
            if (this.clientRectangle.Contains(clickPosition))
            {
                for (int i = 0; i < 42; i++)
                {
                    if (this.items[i].Contains(clickPosition))
                    {
                        this.SelectedEntry = this.items[i].GetRecordingEntry(clickPosition);

                        if (clicks == 2)
                            OpenRecording();
                    }
                }
            }
        }

        /// <summary>
        /// Raises OpenSelectedRecording whether or not anything is selected; it does not check
        /// SelectedEntry itself.
        /// </summary>
        public void OpenRecording()
        {
            if (openSelectedRecording != null)
            {
                openSelectedRecording(this, EventArgs.Empty);
            }  
        }

        /// <summary>
        /// Hover tracking: the entry under the pointer becomes FocusEntry, whose setter repaints
        /// only when CompareTo reports a change, so moving over the same entry causes no redraw.
        /// </summary>
        internal void MouseMoveHokey(Point focusingPosition)
        {
            if (this.clientRectangle.Contains(focusingPosition))
            {
                for (int i = 0; i < 42; i++)
                {
                    if (this.items[i].Contains(focusingPosition))
                    {
                        this.FocusEntry = this.items[i].GetRecordingEntry(focusingPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the cell that contains the point, or -1 when none does; because the
        /// loop does not stop early, the highest matching index wins.
        /// </summary>
        internal int GetItemIndex(Point Position)
        {
            int index = -1;

            for (int i = 0; i < 42; i++)
            {
                if (this.items[i].Contains(Position))
                    index = i;
            }

            return index;
        }

        /// <summary>
        /// A new selection also brings its month into view: when the entry's first-of-month differs
        /// from MonthStart, MonthStart moves and the grid is re-dated before
        /// SelectedRecordingChanged fires and the control is invalidated.
        /// </summary>
        public RecordingEntry SelectedEntry
        {
            get { return this.selectedEntry; }
            set
            {
                // When nothing is selected, only a non-null value is taken; null leaves everything
                // as it is and raises no event.
                if (this.selectedEntry == null)
                {
                    if (value != null)
                    {
                        this.selectedEntry = value;

                        if (this.selectedEntry != null)
                        {
                            // For example, an entry recorded on day 17 of a month maps to day 1 of
                            // that month and year, which is the form MonthStart holds.
                            DateTime entryDate = new DateTime(this.selectedEntry.RecordingDate.Value.Year, 
                        selectedEntry.RecordingDate.Value.Month, 1);

                            if (entryDate != this.MonthStart)
                            {
                                this.MonthStart = entryDate;
                                this.LayoutDays();
                            }
                        }

                        if (this.selectedRecordingChanged != null)
                        {
                            selectedRecordingChanged(this, EventArgs.Empty);
                        }
                        this.Calendar.Invalidate();
                    }
                }
                else
                {
                    // When a selection exists, the change goes through only if CompareTo reports
                    // that the values differ.
                    if (this.selectedEntry.CompareTo(value) != 0)
                    {
                        this.selectedEntry = value;

                        // In this branch, a null value or an entry without a RecordingDate is
                        // stored but leaves the displayed month unchanged.
                        if (this.selectedEntry != null && this.selectedEntry.RecordingDate != null)
                        {
                            DateTime entryDate = new DateTime(this.selectedEntry.RecordingDate.Value.Year,
                        this.selectedEntry.RecordingDate.Value.Month, 1);

                            if (entryDate != this.MonthStart)
                            {
                                this.MonthStart = entryDate;
                                this.LayoutDays();
                            }
                        }

                        if (this.selectedRecordingChanged != null)
                            selectedRecordingChanged(this, EventArgs.Empty);

                        this.Calendar.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Hover entry, drawn by the cells; it uses the same change test as SelectedEntry but does
        /// not move the month or raise an event.
        /// </summary>
        public RecordingEntry FocusEntry
        {
            get { return this.focusingEntry; }
            set
            {
                if (this.focusingEntry == null)
                {
                    if (value != null)
                    {
                        this.focusingEntry = value;
                        this.Calendar.Invalidate();
                    }
                }
                else
                {
                    if (this.focusingEntry.CompareTo(value) != 0)
                    {
                        this.focusingEntry = value;
                        this.Calendar.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Dates all 42 cells from MonthStart: day 1 goes in the column whose name in
        /// Calendar.Weekdays.Days matches its day name, then dates run forward to the end of the
        /// grid and backward to cell 0.
        /// </summary>
        internal void LayoutDays()
        {
            int startDay = 0;
            int startCount = 0;

            string[] weekdays = this.Calendar.Weekdays.Days;
            string dayName = this.calendar.CurrentInfo.GetDayName(this.monthStart.DayOfWeek);

            startDay = 0;
            // Finds the column for day 1 by comparing the localized day name from CurrentInfo with
            // the weekday strip's names.
            for (; startDay < weekdays.Length; ++startDay)
            {
                if (weekdays[startDay] == dayName)
                    break;
            }

            startCount = startDay;
            // A month that starts in the first column is pushed down to the second row, so the top
            // row always shows the week before. Example: a match at index 3 puts day 1 in cell 3,
            // the following days in cells 4 to 41, and the previous month's last three days in
            // cells 2, 1 and 0; a match at index 0 puts day 1 in cell 7.
            if (startCount == 0)
            {
                startCount = 7;
            }

            DateTime date = monthStart;
            for (startDay = startCount; startDay < 42; ++startDay)
            {
                items[startDay].Date = date;
                date = date.AddDays(1.0D);
            }

            date = monthStart;
            // Starts at the same cell as the forward pass, writes MonthStart into it again, then
            // steps back one day per cell down to cell 0.
            for (startDay = startCount; startDay >= 0; --startDay)
            {
                items[startDay].Date = date;
                date = date.AddDays(-1.0D);
            }
        }

        /// <summary>
        /// MonthCalendar.Draw uses this to skip the grid when the clip rectangle misses it.
        /// </summary>
        internal bool IntersectsWith(Rectangle rectangle)
        {
            return clientRectangle.IntersectsWith(rectangle);
        }

        /// <summary>
        /// Selects the next entry by time.
        /// </summary>
        public void SelectNext()
        {
            if (calendar.Entries == null)
                return;

            // Position of the current selection in Calendar.Entries; -1 when nothing is selected
            // or the selection is not in the array.
            int entryIndex = Array.IndexOf<RecordingEntry>(calendar.Entries, SelectedEntry);

            // With no usable position, picks the first entry in array order dated on or after
            // MonthStart; entries without a date are skipped, and if none qualifies the selection
            // stays as it is.
            if (entryIndex == -1)
            {
                foreach (RecordingEntry item in calendar.Entries)
                {
                    if (item.RecordingDate != null)
                    {
                        if (item.RecordingDate.Value >= this.MonthStart)
                        {
                            SelectedEntry = item;
                            return;
                        }
                    }
                }
                return;
            }
            else
            {
                // At the last entry nothing changes; there is no wrap-around.
                if ((entryIndex + 1) < calendar.Entries.Length)
                {
                    SelectedEntry = calendar.Entries[entryIndex + 1];
                }
            }
        }

        /// <summary>
        /// Selects the previous entry by time.
        /// </summary>
        public void SelectPrevious()
        {
            if (calendar.Entries == null)
                return;

            int entryIndex = Array.IndexOf<RecordingEntry>(calendar.Entries, SelectedEntry);

            // Searches from the end of the array for the last entry dated no later than the first
            // day of the next month, which finds an entry in the displayed month or an earlier
            // one.
            if (entryIndex == -1)
            {
                for (int i = calendar.Entries.Length - 1; i >= 0; i--)
                {
                    RecordingEntry item = calendar.Entries[i];

                    if (item.RecordingDate != null)
                    {
                        // Example: with MonthStart on day 1 of month 5, the bound is day 1 of
                        // month 6 at 00:00, so an entry at exactly that instant also qualifies.
                        if (item.RecordingDate.Value <= this.MonthStart.AddMonths(1))
                        {
                            SelectedEntry = item;
                            return;
                        }
                    }
                }
                return;
            }
            else
            {
                // At index 0 nothing changes.
                if ((entryIndex - 1) >= 0)
                {
                    SelectedEntry = calendar.Entries[entryIndex - 1];
                }
            }
        }

        /// <summary>
        /// Paints the grid background and border, then every laid-out cell using the calendar's
        /// Indexer and Entries.
        /// </summary>
        internal void Draw(Graphics graphics)
        {
            Brush grayBrush = new SolidBrush(Color.FromArgb(228, 228, 228));
            Brush tranBrush = new SolidBrush(Color.FromArgb(125, Color.FromArgb(224, 232, 246)));

            // An exception from any cell is caught and ignored, which ends the cell loop; the
            // brushes are disposed afterwards in either case.
            try
            {
                // Fill the entire client rectangle as opaque
                graphics.FillRectangle(grayBrush, clientRectangle);
                graphics.DrawRectangle(Pens.WhiteSmoke, clientRectangle);
                               
                // Draw each item and the events for that day.
                for (int index = 0; index < 42; index++)
                {
                    Rectangle nm = items[index].Rectangle;

                    // Cells with zero or negative height or width are not drawn.
                    if (nm.Height > 0)
                    {
                        if (this.items[index].Rectangle.Width > 0)
                        {
                            this.items[index].Draw(graphics, calendar.Indexer, calendar.Entries);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            grayBrush.Dispose();
            tranBrush.Dispose();
        }

        /// <summary>
        /// Splits ClientRectangle into 6 rows and 7 columns with PADDING pixels between and around
        /// the cells; the last column and the last row take the leftover pixels instead of the
        /// truncated average.
        /// </summary>
        internal void LayoutEx()
        {
            int subindex = 0;
            int index = 0;
            int nt1;
            int n1;
            int n2;

            Rectangle rectangle = new Rectangle();

            // Both divisions are integer divisions made before the value is stored as a float.
            // Example: width 700 and PADDING 1 give dw = 692 / 7 = 98, and height 300 gives dh =
            // 299 / 6 = 49.
            this.dh = (this.clientRectangle.Height - this.Calendar.PADDING) / 6;
            this.dw = (this.clientRectangle.Width - this.Calendar.PADDING * 8) / 7;

            index = 0;
            n2 = 0;

            for (nt1 = 0; nt1 < 6; nt1++)
            {
                subindex = 0;
                for (n1 = 0; n1 < 7; n1++)
                {
                    // Column x = left edge + column * dw + (column + 1) * PADDING; with the
                    // numbers above, column 2 starts 2 * 98 + 3 = 199 px in.
                    rectangle.X = (int)(this.dw * subindex) + (subindex + 1) * this.Calendar.PADDING + this.clientRectangle.Left;
                    rectangle.Y = (int)(this.dh * index) + (index + 1) * this.Calendar.PADDING + this.clientRectangle.Top;

                    if (n1 == 6)
                    {
                        // Last column width with the numbers above: 700 - 8 - 588 - 1 = 103 px.
                        rectangle.Width = this.clientRectangle.Width - this.Calendar.PADDING * 8 - (int)(this.dw * 6.0F) - 1;
                    }
                    else
                    {
                        rectangle.Width = (int)this.dw;
                    }

                    if (nt1 == 5)
                    {
                        // Last row height with the numbers above: 300 - 7 - 245 - 1 = 47 px.
                        rectangle.Height = this.clientRectangle.Height - this.Calendar.PADDING * 7 - (int)(this.dh * 5.0F) - 1;
                    }
                    else
                    {
                        rectangle.Height = (int)this.dh;
                    }
                    
                    // n2 walks the cells in row-major order, the same order LayoutDays uses when
                    // it assigns dates.
                    this.items[n2].Rectangle = rectangle;
                    n2++;
                    subindex++;
                }
                index++;
            }
        }
    }

    /// <summary>
    /// User control that combines the header, the weekday strip and the month grid, routes input to
    /// them, and keeps the displayed month in step with ActiveMonth.
    /// </summary>
    public class MonthCalendar : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Gap in pixels that Month.LayoutEx puts between and around cells.
        /// </summary>
        public int PADDING = 1;

        private Weekday weekday;
        private Month month;
        /// <summary>
        /// Represents the metrics of the Header section of <see cref="MonthCalendar"/>.
        /// </summary>
        private int headerHeight;
        /// <summary>
        /// Represents the Header section of <see cref="MonthCalendar"/>.
        /// </summary>
        private Header header;

        /// <summary>
        /// Passed to every cell when the grid draws.
        /// </summary>
        private IRecordingIndexer dataIndexer;

        /// <summary>
        /// Recording list that selection navigation walks in array order; setting it repaints the
        /// control.
        /// </summary>
        private RecordingEntry[] entries;

        /// <summary>
        /// Bounds accepted by MinDate and MaxDate, set at construction to ten years either side of
        /// that moment.
        /// </summary>
        private DateTime minimumDate;
        private DateTime maximumDate;

        // Displayed Month
        private ActiveMonth displayedMonth;

        /// <summary>
        /// Culture data for day and month names; the constructor replaces it with the current
        /// culture's info.
        /// </summary>
        internal System.Globalization.DateTimeFormatInfo CurrentInfo = new System.Globalization.DateTimeFormatInfo();
    
        /// <summary>
        /// Last mouse position and button, updated on every press and move before they are passed
        /// to the parts.
        /// </summary>
        private Point mousePosition;
        private MouseButtons mouseButtons;

        /// <summary>
        /// Order matters here: the parts are created before their events are wired, ActiveMonth is
        /// set to today's month, and MonthStart is then built from it and dated by LayoutDays, so
        /// the first paint shows this month.
        /// </summary>
        public MonthCalendar()
        {
            InitializeComponent();

            // Double-buffered, fully owner-painted, and redrawn on resize.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            CurrentInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            this.weekday = new Weekday(this);
            this.month = new Month(this);
            this.header = new Header(this);

            this.displayedMonth = new ActiveMonth(this);
            this.header.PreviousMonthRequest += new EventHandler(OnPreviousMonthRequest);
            this.header.NextMonthRequest += new EventHandler(OnNextMonthRequest);
            this.header.PreviousYearRequest += new EventHandler(OnPreviousYearRequest);
            this.header.NextYearRequest += new EventHandler(OnNextYearRequest);
            
            this.displayedMonth.ActiveMonthChanged +=new MonthChangedEventHandler(displayedMonth_Changed);

            this.displayedMonth.Month = DateTime.Today.Month;
            this.displayedMonth.Year = DateTime.Today.Year;

            this.minimumDate = DateTime.Now.AddYears(-10);
            this.maximumDate = DateTime.Now.AddYears(10);

            // Initial month layout
            this.month.MonthStart = DateTime.Parse(this.displayedMonth.Year + "-" + this.displayedMonth.Month + "-01");
            this.month.LayoutDays();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // Unhooks the ActiveMonth and header events before disposing the header and the
                // month's fonts.
                this.displayedMonth.ActiveMonthChanged -= new MonthChangedEventHandler(displayedMonth_Changed);

                this.header.PreviousMonthRequest -= new EventHandler(OnPreviousMonthRequest);
                this.header.NextMonthRequest -= new EventHandler(OnNextMonthRequest);
                this.header.PreviousYearRequest -= new EventHandler(OnPreviousYearRequest);
                this.header.NextYearRequest -= new EventHandler(OnNextYearRequest);

                this.header.Dispose();
                this.month.Dispose();
            }

            base.Dispose(disposing);
        }
        // Helper to get the day of week from its index
        private System.DayOfWeek GetValueDayOfWeek(int value)
        {
            // Values 0 to 6 map to Sunday through Saturday; any other value falls through to
            // Friday.
            switch (value)
            {
                case 0:
                    return DayOfWeek.Sunday;
                case 1:
                    return DayOfWeek.Monday;
                case 2:
                    return DayOfWeek.Tuesday;
                case 3:
                    return DayOfWeek.Wednesday;
                case 4:
                    return DayOfWeek.Thursday;
                case 5:
                    return DayOfWeek.Friday;
                case 6:
                    return DayOfWeek.Saturday;
            }
            return DayOfWeek.Friday;
        }

        /// <summary>
        /// Repaints only the parts the clip rectangle reaches; the weekday strip is tested with its
        /// own Contains rather than an intersection.
        /// </summary>
        private void Draw(Graphics graphics, Rectangle rectangle)
        {
            if (this.header.IntersectsWith(rectangle))
            {
                this.header.Draw(graphics);
            }

            if (this.weekday.Contains(rectangle))
            {
                this.weekday.Paint(graphics, this.month.DateFont);
            }

            if (this.month.IntersectsWith(rectangle))
            {
                this.month.Draw(graphics);
            }
        }


        /// <summary>
        /// Copies the first 12 culture month names; DateTimeFormatInfo.MonthNames has a 13th entry,
        /// which is left out.
        /// </summary>
        internal string[] GetMonthsNames()
        {
            string[] names = new String[12];

            string[] mouthNames = this.CurrentInfo.MonthNames;
            names.Initialize();

            for (int i = 0; i < 12; i++)
            {
                names[i] = mouthNames[i];
            }

            return names;
        }


        /// <summary>
        /// Index 0 holds Strings.Default and indexes 1 to 7 hold the culture's day names from
        /// Sunday to Saturday, so each day's index is its DayOfWeek value plus one.
        /// </summary>
        internal string[] GetWeekdayNames()
        {
            string[] names = new String[8];

            string[] dayNames = this.CurrentInfo.DayNames;
            names.Initialize();
            names[0] = Strings.Default;
            for (int i = 1; i <= 7; i++)
            {
                names[i] = dayNames[i - 1];
            }
            return names;
        }

        /// <summary>
        /// Returns 1 to 12 for a matching month name; otherwise the text is read as a number and
        /// kept only if it is 1 to 12, else the result is -1. Text that is neither a name nor a
        /// number makes Convert.ToInt32 throw FormatException.
        /// </summary>
        internal int GetMonthsIntFromName(String name)
        {
            int index = -1;
            String[] value;

            value = GetMonthsNames();
            for (int subIndex = 0; subIndex < value.Length; subIndex++)
            {
                if (name.CompareTo(value[subIndex]) == 0)
                    return subIndex + 1;
            }

            if (Convert.ToInt32(name) >= 1 && Convert.ToInt32(name) <= 12)
                index = Convert.ToInt32(name);

            return index;
        }

        /// <summary>
        /// Returns the index in GetWeekdayNames, so 0 for the default entry and 1 to 7 for the
        /// days; numeric text from 0 to 7 is accepted, other numbers give 0, and unmatched
        /// non-numeric text throws FormatException.
        /// </summary>
        internal int GetWeekdaysIntFromName(string name)
        {
            int index = 0;
            String[] value;

            value = GetWeekdayNames();
            for (int subIndex = 0; subIndex < value.Length; subIndex++)
            {
                if (name.CompareTo(value[subIndex]) == 0)
                    return subIndex;
            }

            if (Convert.ToInt32(name) >= 0 && Convert.ToInt32(name) < 8)
                index = Convert.ToInt32(name);

            return index;
        }

        /// <summary>
        /// Reverse of GetMonthsIntFromName for 1 to 12; any other number gives an empty string.
        /// </summary>
        internal string GetMonthsNameFromInt(int mth)
        {
            String[] value;
            String tstring = string.Empty;

            value = GetMonthsNames();
            if (mth >= 1 && mth <= 12)
                tstring = value[mth - 1];

            return tstring;
        }

        // Core functions
        internal void LayoutEx()
        {
            // Stacks a 28-pixel header, a weekday strip as tall as the font plus 7 pixels, and the
            // month grid in the remaining height, each as wide as the control because headerWidth
            // stays 0. Example: a 13-pixel font gives a 20-pixel strip at y 28 and a grid from y
            // 48 down.
            int top = 0;
            int headerWidth = 0;

            Rectangle nm = Rectangle.Empty;
            Rectangle header = Rectangle.Empty;

            top = 28;
            header = new Rectangle(0, 0, this.Width, top);
            Rectangle weekday = new Rectangle(0, 0, 0, 0);

            weekday.Height = 2 + this.Font.Height + 5;
            weekday.Y = top;
            weekday.Width = this.Width - headerWidth;
            weekday.X = headerWidth;

            top += weekday.Height;
            nm.Y = top;
            nm.X = headerWidth;
            nm.Width = this.Width - headerWidth;
            nm.Height = this.Height - top;

            // ClientRectangle must be set before Month.LayoutEx, which reads it to size the cells.
            this.month.ClientRectangle = nm;
            this.month.LayoutEx();

            this.header.Layout(header);
            this.weekday.Rectangle = weekday;
        }

        // Public Members

        public DateTime MinDate
        {
            get
            {
                return this.minimumDate;
            }
            // A value later than MaxDate, or equal to the current one, is ignored without an
            // error.
            set
            {
                if (value != this.minimumDate && value <= this.maximumDate)
                {
                    this.minimumDate = value;
                    this.Invalidate();
                }
            }
        }


        public DateTime MaxDate
        {
            get
            {
                return this.maximumDate;
            }
            // A value earlier than MinDate, or equal to the current one, is ignored without an
            // error.
            set
            {
                if (value != this.maximumDate && value >= this.minimumDate)
                {
                    this.maximumDate = value;
                    this.Invalidate();
                }
            }
        }

        public Header Header
        {
            get { return this.header; }
        }

        public Weekday Weekdays
        {
            get { return this.weekday; }
        }

        /// <summary>
        /// Represents the current displayed month.
        /// </summary>
        public ActiveMonth ActiveMonth
        {
            get
            {
                return this.displayedMonth;
            }
        }

        public Month Month
        {
            get { return this.month; }
        }

        #region Overrides
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.mousePosition = new Point(e.X, e.Y);
            this.mouseButtons = e.Button;

            // The month handles the press before the header does.
            this.month.InteractionHokey(mousePosition, mouseButtons, e.Clicks);
            this.header.InteractionHokey(mousePosition, mouseButtons, e.Clicks);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.mousePosition = new Point(e.X, e.Y);
            this.mouseButtons = e.Button;

            this.header.MouseMoveHokey(mousePosition);
            this.month.MouseMoveHokey(mousePosition);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, e.ClipRectangle);

            base.OnPaint(e);
        }

        /// <summary>
        /// Every layout pass, including the one after a resize, recomputes all part rectangles.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            
            this.LayoutEx();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears the hover entry so that no cell stays highlighted after the pointer leaves.
            this.month.FocusEntry = null;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Returning true stops Tab, Return, the arrow keys, Home and Page Up/Down from being
        /// treated as dialog navigation, so they reach OnKeyDown.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Tab:
                case Keys.Return:
                case Keys.ShiftKey:
                    return true;
               
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Prior:
                case Keys.Next:

                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.LMenu:
                case Keys.Shift:
                    return true;
            }

            return false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Home jumps straight to the current month by setting MonthStart and re-dating,
            // without going through ActiveMonth; Page Down and Page Up step one month; Return
            // opens the selection; Right, Left, Tab and Shift+Tab walk through the entries.
            switch (e.KeyCode)
            {
                case Keys.Home:
                    DateTime date = DateTime.Now;
                    this.month.MonthStart = new DateTime(date.Year, date.Month, 1);
                    this.month.LayoutDays();
                    this.Invalidate();
                    break;

                case Keys.Next:
                    ViewNextMonth(1);
                    break;
            
                case Keys.Prior:
                    ViewNextMonth(-1);
                    break;

                case Keys.Return:
                    this.month.OpenRecording();
                    break;

                case Keys.Right:
                    this.Month.SelectNext();
                    break;

                case Keys.Left:
                    this.Month.SelectPrevious();
                    break;

                case Keys.Tab:
                    // Only Shift on its own counts; Shift held with another modifier selects
                    // forward.
                    if (Control.ModifierKeys == Keys.Shift)
                    {
                        this.Month.SelectPrevious();
                    }
                    else
                    {
                        this.Month.SelectNext();
                    }
                    break;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int iWheelDelta = e.Delta;

            // One wheel notch is 120 units; rolling away from the user (positive) shows the
            // previous month and rolling toward the user shows the next. Deltas smaller than 120
            // truncate to 0 and do nothing, and a larger delta still moves only one month.
            int iDelta = iWheelDelta / 120;
            if (iDelta > 0)
            {
                ViewNextMonth(-1);
            }
            else if (iDelta < 0)
            {
                ViewNextMonth(1);
            }
        }

        #endregion

        #region Handlers
        private void displayedMonth_Changed(object sender, MonthChangedEventArgs e)
        {
            // Raised by ActiveMonth; drops the selection and the hover entry whenever the
            // displayed month changes.
            this.month.SelectedEntry = null;
            this.month.FocusEntry = null;
        }

        private void OnPreviousMonthRequest(object sender, EventArgs e)
        {
            this.ViewNextMonth(-1);
        }

        private void OnNextMonthRequest(object sender, EventArgs e)
        {
            this.ViewNextMonth(1);
        }

        private void OnPreviousYearRequest(object sender, EventArgs e)
        {
            // A year step is twelve months through the same path.
            this.ViewNextMonth(-12);
        }

        private void OnNextYearRequest(object sender, EventArgs e)
        {
            this.ViewNextMonth(12);
        }

        private void OnInvalidate(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Moves the grid by delta months while keeping ActiveMonth in step, and rolls ActiveMonth
        /// back if it does not end up holding the target month and year.
        /// </summary>
        private void ViewNextMonth(int delta)
        {
            int curMonth, curYear, newMonth, newYear;
            DateTime newDate;
            DateTime date;
            
            date = this.month.MonthStart;
            curMonth = date.Month;
            
            date = this.month.MonthStart;
            curYear = date.Year;

            newDate = this.month.MonthStart.AddMonths(delta);
            newMonth = newDate.Month;
            newYear = newDate.Year;
            this.displayedMonth.SilentMode = false;
            this.displayedMonth.Year = newYear;
            // When the step is a whole number of years the month number does not change, so a
            // neighbouring month is assigned first and the later assignment of newMonth is a real
            // change. Example: month 3 with delta 12 sets month 4 and then 3; for months 11 and 12
            // the neighbour is the month before.
            if (curMonth == newMonth)
            {
                if (newMonth + 1 < 12)
                {
                    this.displayedMonth.Month = newMonth + 1; 
                }
                else
                {
                    this.displayedMonth.Month = newMonth - 1; 
                }
            }

            this.displayedMonth.SilentMode = true;
            this.displayedMonth.Month = newMonth;
            // Reads the values back: the grid moves and repaints only when ActiveMonth holds both
            // targets; otherwise the previous month and year are written back.
            if (this.displayedMonth.Month == newMonth && this.displayedMonth.Year == newYear)
            { 
                this.month.MonthStart = newDate; 
                this.month.LayoutDays();
                this.Invalidate();
            }
            else
            {
                this.displayedMonth.SilentMode = false;
                this.displayedMonth.Month = curMonth;
                this.displayedMonth.Year = curYear; 
                this.displayedMonth.SilentMode = true;
            }
        }
        #endregion

        #region designer

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public IRecordingIndexer Indexer
        {
            get
            {
                return this.dataIndexer;
            }
            set
            {
                // Setting the indexer does not repaint; the new indexer is used on the next paint.
                this.dataIndexer = value;
            }
        }

        public RecordingEntry[] Entries
        {
            get
            {
                return this.entries;
            }
            set
            {
                this.entries = value;
                this.Invalidate();
            }
        }
        #endregion
    }
}
