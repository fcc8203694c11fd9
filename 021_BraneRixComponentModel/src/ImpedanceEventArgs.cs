/*
 * Passes a set of per-channel impedance readings to event handlers. Each ImpedanceValue holds an
 * impedance, a channel index and a label, all fixed at construction. The array reference is stored
 * as given.
 */
using BraneRix.ParameterLibrary;
using System;
namespace BraneRix.ComponentModel
{
	public class ImpedanceEventArgs : EventArgs
	{
		public ImpedanceValue[] ImpedanceValues
		{
			get;
			private set;
		}
		public ImpedanceEventArgs(ImpedanceValue[] impedanceValues)
		{
			this.ImpedanceValues = impedanceValues;
		}
	}
	public class ImpedanceValue
	{
		public double Impedance
		{
			get;
			private set;
		}
		public int ChannelIndex
		{
			get;
			private set;
		}
		public string Label
		{
			get;
			private set;
		}
		public ImpedanceValue(double impedance, int channelindex, string label)
		{
			this.Impedance = impedance;
			this.ChannelIndex = channelindex;
			this.Label = label;
		}
	}
}
