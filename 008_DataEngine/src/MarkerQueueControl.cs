/*
 * Collects marker additions and removals from any thread and raises them as events on the
 * control's UI thread in batches. The enqueue methods push an item under a lock on the pending
 * stack and start a Windows Forms timer. Each tick drains the stack, raises markerAdded or
 * markerRemoved per item, and stops the timer if nothing new arrived. Subscribers attach through
 * the Add and Remove handler methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.ComponentModel;

internal sealed class MarkerQueueControl : UserControl {
    private event EventHandler<MarkerEventArgs> markerAdded;
    private event EventHandler<MarkerEventArgs> markerRemoved;
    /// <summary>
    /// A stack; each timer tick drains it and delivers items oldest-first, in arrival order.
    /// </summary>
    private readonly Stack<MarkerQueueItem> pending;
    private readonly Timer timer;

    public MarkerQueueControl() {
        // Forcing the handle here binds the control to the constructing thread, which
        // InvokeRequired and BeginInvoke need before any marker is queued.
        if (!IsHandleCreated) {
            CreateHandle();
        }

        pending = new Stack<MarkerQueueItem>();
        timer = new Timer();
        timer.Enabled = false;
        // The interval is in milliseconds, and the timer ticks on the UI thread, so events can lag
        // an enqueue by up to about 100 ms.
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

    private void OnMarkerAdded(MarkerEventArgs e) {
        // Tick handlers already run on the UI thread, so this branch matters only for calls from
        // elsewhere. BeginInvoke returns before the subscribers run.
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
        lock (pending) {
            MarkerQueueItem[] items = pending.ToArray();
            pending.Clear();
            // Subscribers run while the lock is held. A subscriber that enqueues a marker
            // re-enters the lock on the same thread, so its item survives the Clear and keeps the
            // timer running for the next tick.
            for (int i = items.Length - 1; i >= 0; i--) {
                MarkerQueueItem item = items[i];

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
            // Passes true, and the off-thread path below also posts true.
            SetTimerEnabled(true);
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
