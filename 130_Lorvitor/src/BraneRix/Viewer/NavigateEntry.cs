/*
 * Navigation entry that implements INavigateEntry with only a Click event and no state.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	internal class NavigateEntry : INavigateEntry
	{
		public event EventHandler Click;

		public NavigateEntry()
		{
		}
	}
}
