/*
 * Lets a sheet say whether it can show a navigation bar, get or set the bar's collapsed state, and
 * raise an event with NavigationArgs when that state changes.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;

namespace Lorvitor.ApplicationModel {
	public interface INavigationSheet {
		event EventHandler<NavigationArgs> NavigationBarCollapsedChanged;

		bool CanShowNavigationBar { get; }
		bool NavigationBarCollapsed { get; set; }
	}
}
