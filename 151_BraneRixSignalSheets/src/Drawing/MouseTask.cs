using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    ///     Handles the task of tracking a mouse.
    /// </summary>
    public abstract class MouseTask : IDisposable
    {
        #region Fields

        private Point _startPosition;
        private Point _lastPosition;
        private Point _currentPosition;
        private bool _firstMouseMove;
        private bool _abortTracking;
        private Canvas _canvas;

        #endregion

        /// <summary>
        ///     Constructs a mouse task on an editor.
        /// </summary>
        public MouseTask(Canvas canvas)
        {
            _canvas = canvas;
        }

        /// <summary>
        ///     Releases the reference to the canvas.
        /// </summary>
        public virtual void Dispose()
        {
            _canvas = null;
        }

        #region Event adaption and dispatching

        /// <summary>
        ///     Mouse down event of the view, assign start position.
        /// </summary>
        public void OnPrepareTracking(Point position)
        {
            _startPosition = position;
            _lastPosition = position;
            _currentPosition = position;
            _firstMouseMove = true;
            _abortTracking = false;
        }

        /// <summary>
        ///     Dispatch mouse move event.
        /// </summary>
        public void OnKeepTracking(Point position)
        {
            // Moves that return to the start position are ignored, so begin and keep are called
            // only after the pointer has left the start point.
            if (CausesTracking(position))
            {
                _currentPosition = position;
                // BeginTracking runs once per press, before the first KeepTracking, while
                // LastPosition still holds the start point. Its return value is ignored.
                if (_firstMouseMove)
                {
                    _firstMouseMove = false;
                    BeginTracking();
                }
                KeepTracking();
                // This is updated after KeepTracking, so inside KeepTracking LastPosition holds
                // the previous position.
                _lastPosition = position;
            }
        }

        /// <summary>
        ///     Dispatch mouse up event.
        /// </summary>
        public void OnEndTracking()
        {
            // EndTracking is skipped when the pointer never left the start point or tracking was
            // aborted.
            try
            {
                if (IsTracking)
                {
                    EndTracking();
                }
            }
            catch
            {
                // OnPrepareTracking clears this flag, so IsTracking stays false only until the
                // next press.
                _abortTracking = true;
            }
        }

        /// <summary>
        ///     Determines whether this is the first mouse move after a mouse down.
        /// </summary>
        public bool FirstMouseMove
        {
            get { return _firstMouseMove; }
        }

        /// <summary>
        ///     Handles mouse wheel changes while tracking.
        /// </summary>
        public virtual void OnMouseWheel(MouseButtons button, int delta)
        {
        } // Ignore by default.

        /// <summary>
        ///     Perform cancel action.
        /// </summary>
        public void OnCancelTracking()
        {
            // The flag is set before CancelTracking, so IsTracking already reads false inside the
            // handler.
            _abortTracking = true;
            CancelTracking();
        }

        #endregion

        #region Actions implemented by subclass

        /// <remarks>
        ///     This method is called on the first mouse move after mouse down occurs.
        ///     At this point, <see cref="CurrentPosition" /> is valid, and <see cref="StartPosition" /> holds the
        ///     position of the last mouse down event.
        /// </remarks>
        protected abstract bool BeginTracking();

        /// <summary>
        ///     This method is called on each mouse move.
        /// </summary>
        protected abstract void KeepTracking();

        /// <summary>
        ///     This method is called on mouse up to finish the tracking.
        /// </summary>
        protected abstract void EndTracking();

        /// <summary>
        ///     This method is called if the task shall be aborted.
        /// </summary>
        protected abstract void CancelTracking();

        /// <summary>
        ///     Returns the affected rectangle (hull of start position and position).
        /// </summary>
        public RectangleF Bounds
        {
            get
            {
                // Width and height are not normalized and go negative when dragging up or left,
                // for example start (10,10) and current (4,12) give width -6 and height 2.
                return new RectangleF((PointF)StartPosition,
                    new SizeF(CurrentPosition.X - StartPosition.X, CurrentPosition.Y - StartPosition.Y));
            }
        }

        /// <summary>
        ///     Aborts tracking
        /// </summary>
        public void Abort()
        {
            OnCancelTracking();
        }

        /// <summary>
        ///     Determines whether the current position stated a tracking, by default if it differs from the start position.
        /// </summary>
        public virtual bool CausesTracking(PointF position)
        {
            // Compares against the start position, not the last position, so a pointer that moves
            // back to the start stops counting as tracking.
            return position != (PointF)_startPosition;
        }

        /// <summary>
        ///     Initialize tracking from another source than mouse down.
        /// </summary>
        public virtual void InitializeTracking(Point location)
        {
            // Does the same as OnPrepareTracking but can be overridden.
            _startPosition = location;
            _lastPosition = location;
            _currentPosition = location;
            _firstMouseMove = true;
        }

        /// <summary>
        ///     Updates the status during a drag/drop operation.
        /// </summary>
        public virtual void UpdateStatus(DragEventArgs args)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the start position of the tracking.
        /// </summary>
        public Point StartPosition
        {
            get { return _startPosition; }
        }

        /// <summary>
        ///     Gets the last position of the tracking.
        /// </summary>
        protected PointF LastPosition
        {
            get { return _lastPosition; }
        }

        /// <summary>
        ///     Gets the current position of the tracking.
        /// </summary>
        protected virtual Point CurrentPosition
        {
            get { return _currentPosition; }
        }

        /// <summary>
        ///     Gets the editor the mouse belongs to.
        /// </summary>
        public Canvas Canvas
        {
            get { return _canvas; }
        }

        /// <summary>
        ///     Determines whether the tool tracks, that is, if the current position is not idential to start.
        /// </summary>
        public bool IsTracking
        {
            get { return CausesTracking(CurrentPosition) && !_abortTracking; }
        }

        #endregion

        /// <summary>
        ///     Override ButtonUp to handle button ups if your MouseTool instance is a button down/up tool, such as a
        ///     ToggleTool.
        /// </summary>
        public virtual bool ButtonUp(Point location, MouseButtons whichButton)
        {
            return false;
        } // Ignore by default.
    }
}
