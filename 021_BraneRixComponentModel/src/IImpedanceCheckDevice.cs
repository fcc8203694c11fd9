/*
 * Starts and stops an impedance check, reports whether one is running, and raises ImpedanceUpdate
 * events.
 */
#region Namespaces

using System;


#endregion

namespace BraneRix.ComponentModel
{
	public interface IImpedanceCheckDevice
	{
		bool IsInImpedanceCheck { get; }
        void StartImpedanceCheck();
        void StopImpedanceCheck();
	    event EventHandler<ImpedanceEventArgs> ImpedanceUpdate;
	}
}
