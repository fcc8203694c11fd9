/*
 * Carries impedance readings and a separate count to event handlers; the array reference is stored
 * as given, not copied.
 */
using System;

namespace BraneRix.Devices.MiddleWareInterface
{
	public class AmplifierImpedanceArgs : EventArgs
	{		
		public AmplifierImpedanceArgs(double[] impdeanceValues, int size)
        {
			ImpedanceValues = impdeanceValues;
			Size = size;
		}
		
		public double[] ImpedanceValues {get; private set;}
		public int Size {get; private set;}
	}
}
