// Written from its callers: StudyOverviewPanel's overview graph. It stacks
// one OneDaySleepPlot per day of the recording (AddDay), top to bottom, and hands drawing, refreshing
// and clearing on to them.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel
{
    public class NightDayRecordingInfo : UserControl
    {
        /// <summary>
        /// A top-down flow without wrapping stacks the days vertically and adds scrolling once they
        /// outgrow the control.
        /// </summary>
        private readonly FlowLayoutPanel _daysPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public NightDayRecordingInfo()
        {
            Controls.Add(_daysPanel);
            // Each day's width tracks the panel's client width minus the day's horizontal margins,
            // so the days stretch with the control; AddDay gives new days the same width.
            _daysPanel.Resize += (s, e) => { foreach (var day in Days) day.Width = _daysPanel.ClientSize.Width - day.Margin.Horizontal; };
        }

        /// <summary>
        /// Rebuilt from the panel's child controls on each read, in stacking order, with controls
        /// of other types skipped.
        /// </summary>
        public OneDaySleepPlot[] Days
        {
            get { return _daysPanel.Controls.OfType<OneDaySleepPlot>().ToArray(); }
        }

        public void AddDay(IWorkspace workspace, LorvitorStartPageSheet sheet, IStatsInPeriod statsInPeriod, IInterpreter interpreter, Period day)
        {
            // Days.Length is read before the plot is added, so it gives the new day its zero-based
            // position: the third call passes 2.
            var plot = new OneDaySleepPlot(workspace, sheet, statsInPeriod, workspace.Application.Parameters, interpreter, day, Days.Length);
            plot.Width = _daysPanel.ClientSize.Width - plot.Margin.Horizontal;
            _daysPanel.Controls.Add(plot);
        }

        public void ClearDays()
        {
            // Days is a copied array, so removing controls from the panel inside the loop does not
            // disturb the iteration.
            foreach (var day in Days)
            {
                _daysPanel.Controls.Remove(day);
                day.Dispose();
            }
        }

        public void InvalidateContent()
        {
            foreach (var day in Days) day.InvalidateContent();
        }

        /// <summary>Draws the days where they stand (printing).</summary>
        public void DrawTo(Graphics canvas)
        {
            foreach (var day in Days)
            {
                // Each day is offset by this control's position plus the day's Left and Top in the
                // panel; the transform is saved and then restored, so every day draws in its own
                // coordinates.
                var state = canvas.Save();
                canvas.TranslateTransform(Left + day.Left, Top + day.Top);
                day.DrawTo(canvas);
                canvas.Restore(state);
            }
        }
    }
}
