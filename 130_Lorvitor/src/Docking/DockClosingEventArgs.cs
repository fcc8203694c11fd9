using System;
using Docking;

namespace Docking {
	/// <summary>
	/// Carries a Cancel flag that a closing handler can set.
	/// </summary>
	public class DockClosingEventArgs : EventArgs {
		public bool Cancel { get; set; }
	}
} // end of Docking
