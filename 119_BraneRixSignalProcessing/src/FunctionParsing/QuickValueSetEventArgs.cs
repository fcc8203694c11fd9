using System;

namespace BraneRix.SignalProcessing.FunctionParsing
{
	/// <summary>A function that a formula can call by name (see CalcEngine.AddFunction): takes the
	/// argument text, gives the result text.</summary>
	public delegate string LibraryFunction(string args);

	/// <summary>Argument of QuickValueSetEventHandler (ICalcData); no caller reads members of it.</summary>
	public class QuickValueSetEventArgs : EventArgs
	{
	}
}
