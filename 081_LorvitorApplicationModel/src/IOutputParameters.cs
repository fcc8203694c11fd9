/*
 * Exposes a read-only IParameters instance and an event raised when it changes.
 */
using Lorvitor.ParameterLibrary;
using System;

namespace Lorvitor.ApplicationModel {
	public interface IOutputParameters {
		IParameters Parameters { get; }
		event EventHandler ParametersChanged;
	}
}
