using System;

namespace BraneRix.SignalProcessing.FunctionParsing
{
	/// <summary>
	/// Event handler routine for Value
	/// </summary>
	public delegate void ValueChangedEventHandler(System.Object sender, ValueChangedEventArgs e);

	// Event handler routine for parent object 
	public delegate void QuickValueSetEventHandler(System.Object sender, QuickValueSetEventArgs e);

	/// <summary>
	/// Status for action performed on the formula, value or non-formula
	/// </summary>
	public enum FormulaInfoSetAction
	{
		/// <summary>
		/// Formula is set
		/// </summary>
		FormulaSet,

		/// <summary>
		/// Non-formula is set
		/// </summary>
		NonFormulaSet,

		/// <summary>
		/// Calculated value is set
		/// </summary>
		CalculatedValueSet
	}

	/// <summary>
	/// Interface for class to fetch calcualted data.
	/// </summary>
	public interface ICalcData
	{
		/// <summary>
		/// Retrieves the value located at designated row and colum.
		/// </summary>
		object GetValueRowCol(int row, int col);

		/// <summary>
		/// Sets value located at designated row and col
		/// </summary>
		void SetValueRowCol(System.Object value, int row, int col);

		/// <summary>
		/// This methods forces the containing object to wire itself not only to
		/// any value changed events but also for any other desired events. 
		/// </summary>
		void WireParentObject();

		/// <summary>
		/// Event Delegate which triggers when value changed.
		/// </summary>
		event ValueChangedEventHandler ValueChanged;

	}
}
