/*
 * Event data carrying the MethodModel that an event refers to.
 */
using System;

namespace BraneRix.ParameterLibrary.Models
{
	internal class MethodEventArgs : EventArgs
	{
		public MethodEventArgs(MethodModel method)
		{
			Value = method;
		}

		public MethodModel Value { get; private set; }
	}
}
