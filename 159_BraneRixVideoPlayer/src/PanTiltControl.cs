namespace BraneRix.VideoPlayer
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Lorvitor.ComponentModel;

    /// <summary>
    /// Pan and tilt control buttons.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class PanTiltControl : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PanTiltControl()
        {
            // Creates the four arrow buttons and attaches their MouseDown and MouseUp handlers.
            // Without this call no event is ever raised.
            this.InitializeComponent();
        }

        /// <summary>
        /// Pan and tilt event data.
        /// </summary>
        public class PanTiltEventArgs : EventArgs
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="direction">Direction.</param>
            public PanTiltEventArgs(PanTiltOptions direction)
            {
                // The direction is fixed here, so every handler of one event sees the same value.
                this.Direction = direction;
            }

            /// <summary>
            /// Gets the direction.
            /// </summary>
            public PanTiltOptions Direction
            {
                get;
                // Only the constructor sets this, so the direction cannot change after the event
                // is raised.
                private set;
            }
        }

        /// <summary>
        /// Start direction.
        /// </summary>
        public event EventHandler<PanTiltEventArgs> StartDirection;

        /// <summary>
        /// Stop direction.
        /// </summary>
        public event EventHandler<PanTiltEventArgs> StopDirection;

        /// <summary>
        /// Tilt up.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _moveUpButton_MouseDown(object sender, MouseEventArgs e)
        {
            // With no subscribers the event is null, and raising it would throw a
            // NullReferenceException. The mouse button in e is not checked, so any mouse button
            // starts a movement.
            if (this.StartDirection != null)
            {
                // The sender is this control rather than the pressed button, so subscribers can
                // tell directions apart only by the event data.
                this.StartDirection(this, new PanTiltEventArgs(PanTiltOptions.Up));
            }
        }

        /// <summary>
        /// Tilt Up stop.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _moveUpButton_MouseUp(object sender, MouseEventArgs e)
        {
            // A pressed button captures the mouse, so a release outside it still arrives here. The
            // stop carries the same direction as its start so the host can pair them.
            if (this.StopDirection != null)
            {
                this.StopDirection(this, new PanTiltEventArgs(PanTiltOptions.Up));
            }
        }

        /// <summary>
        /// Tilt down.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _downButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.StartDirection != null)
            {
                this.StartDirection(this, new PanTiltControl.PanTiltEventArgs(PanTiltOptions.Down));
            }
        }

        /// <summary>
        /// Tilt down stop.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _downButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.StopDirection != null)
            {
                this.StopDirection(this, new PanTiltControl.PanTiltEventArgs(PanTiltOptions.Down));
            }
        }

        /// <summary>
        /// Pan left.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _leftButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.StartDirection != null)
            {
                this.StartDirection(this, new PanTiltEventArgs(PanTiltOptions.Left));
            }
        }

        /// <summary>
        /// Pan left stop.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _leftButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.StopDirection != null)
            {
                this.StopDirection(this, new PanTiltEventArgs(PanTiltOptions.Left));
            }
        }

        /// <summary>
        /// Pan right.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _rightButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.StartDirection != null)
            {
                this.StartDirection(this, new PanTiltEventArgs(PanTiltOptions.Right));
            }
        }

        /// <summary>
        /// Pan right stop.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Mouse event data.</param>
        private void _rightButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.StopDirection != null)
            {
                this.StopDirection(this, new PanTiltEventArgs(PanTiltOptions.Right));
            }
        }
    }
}
