using System;
using System.Windows.Threading;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// DebounceDispatcher used to debounce events fired from 
    /// the UI to the Dispatcher
    /// Use Debounce or Throttle methods only - don't use the 
    /// Dispatcher mehods directly on this instance
    /// 
    /// Debouncing requires the Dispatcher as the dispatcher 
    /// instance lives on the UI thread
    /// </summary>
    public class DebounceDispatcher
    {
        /// <summary>
        /// Holds the single pending timer. A new call replaces it, so only the last queued action
        /// runs.
        /// </summary>
        private DispatcherTimer timer;
        // Mono: Debounce's timer there
        private System.Windows.Forms.Timer monoTimer;
        /// <summary>
        /// Starts a year in the past so that the first Throttle call never shortens its interval.
        /// </summary>
        private DateTime timerStarted { get; set; } = DateTime.UtcNow.AddYears(-1);

        /// <summary>
        /// Debounce an event by resetting the event timeout every time the event is 
        /// fired. Uses a one-shot dispatcher timer that is reset on subsequent calls.
        /// After the timeout elapses the timer is fired and the action is executed.
        /// 
        /// Set Dispatcher to force execution on a different thread (rather than the UI thread).
        /// </summary>
        /// <param name="intervalInMilliseconds">Timeout in milliseconds</param>
        /// <param name="action">Action to fire when debounced event fires</param>
        /// <param name="param">optional parameter</param>
        /// <param name="priority">optional priority for the dispatcher</param>
        /// <param name="disp">optional dispatcher. if not passed or null CurrentDispatcher is used.</param>
        public void Debounce(int intervalInMilliseconds, Action<object> action,
                                object param = null,
                                DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
                                Dispatcher disp = null)
        {
            // kill pending timer and pending ticks
            timer?.Stop();
            timer = null;

            if (disp == null)
                disp = Dispatcher.CurrentDispatcher;

            // Mono: its Dispatcher is not pumped by the Windows Forms message loop (Windows' is, through the thread's
            // window messages), so a DispatcherTimer never ticks on a Windows Forms thread; a Windows Forms timer does
            if (Type.GetType("Mono.Runtime") != null)
            {
                monoTimer?.Dispose();
                monoTimer = new System.Windows.Forms.Timer { Interval = intervalInMilliseconds };
                monoTimer.Tick += (s, e) => { ((IDisposable)s).Dispose(); monoTimer = null; action.Invoke(param); };
                monoTimer.Start();
                return;
            }

            // timer is recreated for each event and effectively
            // debounces the events by resetting the interval
            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(intervalInMilliseconds), priority, (s, e) =>
            {
                // The handler checks the field, which may already belong to a newer timer. This
                // guard only skips the action once the timer has been cleared.
                if (timer == null)
                    return;

                timer?.Stop();
                timer = null;
                action.Invoke(param);
            }, disp);
            timer.Start();
        }


        /// <summary>
        /// This method throttles events by allowing only 1 event to fire over a given time period.
        /// Subsequent events are ignored. Use this method where you need the last event to fire
        /// and don't need to accumulate the event values
        /// </summary>
        /// <param name="interval">Timeout in Milliseconds</param>
        /// <param name="action">Action to fire</param>
        /// <param name="param">optional parameter</param>
        /// <param name="priority">optional priority for the dispatcher.</param>
        /// <param name="disp">optional dispatcher. If not passed or null the CurrentDispatcher is used</param>
        public void Throttle(int interval, Action<object> action,
                                object param = null,
                                DispatcherPriority priority = DispatcherPriority.ApplicationIdle,
                                Dispatcher disp = null)
        {
            // kill pending timer and pending ticks
            timer?.Stop();
            timer = null;

            if (disp == null)
                disp = Dispatcher.CurrentDispatcher;

            // Elapsed time is measured from the previous Throttle call. A call 300 ms into a 1000
            // ms interval schedules the action 700 ms from now.
            var curTime = DateTime.UtcNow;

            // if timeout is not up yet - adjust timeout to fire 
            // with potentially new Action parameters           
            if (curTime.Subtract(timerStarted).TotalMilliseconds < interval)
                interval -= (int)curTime.Subtract(timerStarted).TotalMilliseconds;

            timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), priority, (s, e) =>
            {
                if (timer == null)
                    return;

                timer?.Stop();
                timer = null;
                action.Invoke(param);
            }, disp);
            timer.Start();

            // Recorded after the timer starts, so every call moves the reference point forward.
            timerStarted = curTime;
        }
    }
}
