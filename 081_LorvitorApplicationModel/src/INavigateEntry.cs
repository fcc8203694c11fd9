/*
 * Declares only a Click event, using the plain EventHandler signature with no event data.
 */
using System;

namespace Lorvitor.ApplicationModel {
	public interface INavigateEntry {
		event EventHandler Click;
	}
}
