/*
 * Declares cell-addressed data read and written by row and column as untyped objects, with a
 * parent-wiring hook and a change event.
 */
namespace BraneRix.SignalProcessing.FunctionParsing
{
    public interface ICalcData
    {
        object GetValueRowCol( int row, int col );
        /// <summary>
        /// Note that the value comes before the coordinates.
        /// </summary>
        void SetValueRowCol( object value, int row, int col );
        void WireParentObject();

        event ValueChangedEventHandler ValueChanged;
    }

    public delegate void QuickValueSetEventHandler( object sender, QuickValueSetEventArgs e );

    public delegate void ValueChangedEventHandler( object sender, ValueChangedEventArgs e );
}
