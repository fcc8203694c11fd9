using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Event handler for perspective changes.
	/// </summary>
	/// <param name="sender">Event sender</param>
	/// <param name="e">Perspective changed event args</param>
	public delegate void PerspectiveChangedEventHandler(object sender, PerspectiveChangedEventArgs e);

	/// <summary>
	/// Event data for changes to analysis.
	/// </summary>
	public class PerspectiveChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Neither perspective is checked for null; both stay fixed after construction.
		/// </summary>
		private IPerspective previous;
		private IPerspective current;

        /// <summary>
        /// Initializes a new instance of PerspectiveChangedEventArgs
        /// </summary>
        /// <param name="previous">Previous perspective</param>
        /// <param name="current">Current perspective</param>
		public PerspectiveChangedEventArgs(IPerspective previous, IPerspective current)
		{
			// Handlers get the very instances the caller passed, not copies.
			this.previous = previous;
			this.current = current;
		}

        /// <summary>
        /// Gets the previous perspectives.
        /// </summary>
        /// <value>The previous perspective.</value>
		public IPerspective Previous
		{
			get { return previous; }
		}

        /// <summary>
        /// Gets the current perspective.
        /// </summary>
        /// <value>The current perspective.</value>
		public IPerspective Current
		{
			get { return current; }
		}
	}
}
