using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using Lorvitor.ComponentModel;

/// <summary>
/// Collects marker add and remove notifications from any thread and raises them on the UI thread
/// from a 100 ms timer.
/// </summary>
internal sealed class MarkerQueueControl : UserControl {
    private event EventHandler<MarkerEventArgs> markerAdded;
    private event EventHandler<MarkerEventArgs> markerRemoved;
    /// <summary>
    /// A stack, so each timer tick delivers items newest-first, not in arrival order.
    /// </summary>
    private readonly Stack<MarkerQueueItem> pending;
    private readonly Timer timer;

    public MarkerQueueControl() {
        // The handle is forced here so that InvokeRequired and BeginInvoke work before the control
        // is shown.
        if (!IsHandleCreated) {
            CreateHandle();
        }

        pending = new Stack<MarkerQueueItem>();
        timer = new Timer();
        timer.Enabled = false;
        timer.Interval = 100;
        timer.Tick += new EventHandler(OnTimerTick);
    }

    public void AddMarkerAddedHandler(EventHandler<MarkerEventArgs> handler) {
        markerAdded += handler;
    }

    public void RemoveMarkerAddedHandler(EventHandler<MarkerEventArgs> handler) {
        markerAdded -= handler;
    }

    public void AddMarkerRemovedHandler(EventHandler<MarkerEventArgs> handler) {
        markerRemoved += handler;
    }

    public void RemoveMarkerRemovedHandler(EventHandler<MarkerEventArgs> handler) {
        markerRemoved -= handler;
    }

    /// <summary>
    /// When called off the UI thread, the call re-posts itself through BeginInvoke and returns at
    /// once, so handlers always run on the UI thread.
    /// </summary>
    private void OnMarkerAdded(MarkerEventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action<MarkerEventArgs>(OnMarkerAdded), e);
            return;
        }

        if (markerAdded != null) {
            markerAdded(this, e);
        }
    }

    private void OnMarkerRemoved(MarkerEventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action<MarkerEventArgs>(OnMarkerRemoved), e);
            return;
        }

        if (markerRemoved != null) {
            markerRemoved(this, e);
        }
    }

    private void OnTimerTick(object sender, EventArgs e) {
        // Events are raised while the lock is held; any handler that runs synchronously and
        // enqueues a marker from another thread will block that thread until the drain finishes.
        lock (pending) {
            while (pending.Count > 0) {
                MarkerQueueItem item = pending.Pop();

                if (item.Action == MarkerAction.Added) {
                    OnMarkerAdded(new MarkerEventArgs(item.Marker));
                }
                if (item.Action == MarkerAction.Removed) {
                    OnMarkerRemoved(new MarkerEventArgs(item.Marker));
                }
            }

            if (pending.Count == 0) {
                timer.Enabled = false;
            }
        }
    }

    public void EnqueueAdded(Marker marker) {
        lock (pending) {
            MarkerQueueItem item = new MarkerQueueItem();
            item.Action = MarkerAction.Added;
            item.Marker = marker;
            pending.Push(item);
            // Passes false, but the off-thread path below always posts true, so the timer's final
            // state depends on which thread called.
            SetTimerEnabled(false);
        }
    }

    public void EnqueueRemoved(Marker marker) {
        lock (pending) {
            MarkerQueueItem item = new MarkerQueueItem();
            item.Action = MarkerAction.Removed;
            item.Marker = marker;
            pending.Push(item);
            SetTimerEnabled(true);
        }
    }

    private void SetTimerEnabled(bool enabled) {
        if (InvokeRequired) {
            // The off-thread path posts a fixed true and ignores the enabled argument.
            BeginInvoke(new Action<bool>(SetTimerEnabled), true);
            return;
        }

        timer.Enabled = enabled;
    }

    public enum MarkerAction {
        Added,
        Removed
    }

    public sealed class MarkerQueueItem {
        public MarkerAction Action;
        public Marker Marker;
    }
}
