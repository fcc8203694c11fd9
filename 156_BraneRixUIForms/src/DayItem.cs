// Written from its caller Month, in Month.cs: 42 cells made with new DayItem(), bound with Draw(month),
// given a Rectangle and a Date, drawn with Draw(graphics, indexer, entries), hit-tested with Contains and
// GetRecordingEntry); the class is in no part.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms
{
    /// <summary>
    /// One day cell of the month grid: the day number on top, then one line per recording made on that day
    /// (time and subject), in the order of the calendar's entries. Days outside the shown month are greyed;
    /// the selected recording is drawn highlighted and the one under the mouse lightly.
    /// </summary>
    internal class DayItem
    {
        private Month _month;

        public DateTime Date { get; set; }

        public Rectangle Rectangle { get; set; }

        /// <summary>Binds the cell to the month grid it belongs to (its fonts, shown month and selection).</summary>
        internal void Draw(Month month)
        {
            _month = month;
        }

        internal bool Contains(Point point)
        {
            return Rectangle.Contains(point);
        }

        /// <summary>The recording whose line is under the point, or null.</summary>
        internal RecordingEntry GetRecordingEntry(Point point)
        {
            foreach (var row in Rows(_month.Calendar.Entries))
            {
                if (row.Value.Contains(point))
                    return row.Key;
            }
            return null;
        }

        internal void Draw(Graphics graphics, IRecordingIndexer indexer, RecordingEntry[] entries)
        {
            bool inMonth = Date.Month == _month.MonthStart.Month && Date.Year == _month.MonthStart.Year;
            using (var back = new SolidBrush(inMonth ? Color.White : Color.FromArgb(245, 245, 245)))
            {
                graphics.FillRectangle(back, Rectangle);
            }

            Font dayFont = Date.Date == DateTime.Today ? _month.BoldDateFont : _month.DateFont;
            graphics.DrawString(Date.Day.ToString(), dayFont, inMonth ? Brushes.Black : Brushes.Gray, Rectangle.X + 2, Rectangle.Y + 1);

            foreach (var row in Rows(entries))
            {
                RecordingEntry entry = row.Key;
                Brush text = Brushes.Black;
                if (_month.SelectedEntry != null && _month.SelectedEntry.CompareTo(entry) == 0)
                {
                    graphics.FillRectangle(SystemBrushes.Highlight, row.Value);
                    text = SystemBrushes.HighlightText;
                }
                else if (_month.FocusEntry != null && _month.FocusEntry.CompareTo(entry) == 0)
                {
                    using (var hover = new SolidBrush(Color.FromArgb(224, 232, 246)))
                    {
                        graphics.FillRectangle(hover, row.Value);
                    }
                }
                string label = entry.RecordingDate.Value.ToString("t") + " " + (string.IsNullOrEmpty(entry.Subject) ? entry.RecordingName : entry.Subject);
                using (var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
                {
                    graphics.DrawString(label, _month.DateFont, text, row.Value, format);
                }
            }
        }

        /// <summary>The recordings of this day with the line each takes; lines that do not fit are left out.</summary>
        private IEnumerable<KeyValuePair<RecordingEntry, Rectangle>> Rows(RecordingEntry[] entries)
        {
            int lineHeight = _month.DateFont.Height + 1;
            int y = Rectangle.Y + _month.BoldDateFont.Height + 2;
            foreach (var entry in (entries ?? new RecordingEntry[0]).Where(e => e.RecordingDate != null && e.RecordingDate.Value.Date == Date.Date))
            {
                if (y + lineHeight > Rectangle.Bottom)
                    yield break;
                yield return new KeyValuePair<RecordingEntry, Rectangle>(entry, new Rectangle(Rectangle.X + 1, y, Rectangle.Width - 2, lineHeight));
                y += lineHeight;
            }
        }
    }
}
