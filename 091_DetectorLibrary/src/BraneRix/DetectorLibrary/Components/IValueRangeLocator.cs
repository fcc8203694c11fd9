using System; 
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;


namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Interface IValueRangeLocator, that finds a Mark based on a threshold value.
    /// </summary>
    public interface IValueRangeLocator : ISamplesProcessor
    {
        /// <summary>
        /// Is fired when a Mark is located.
        /// </summary>
        event EventHandler<EventArgs<DataIndexRange<double>>> MarkerFound;


        /// <summary>
        /// Is fired when a end of the Mark for the last Sample in the signal.
        /// </summary>
        event EventHandler Finalized;


        /// <summary>
        /// Prepares the instance for recieving data.
        /// </summary>
        /// <param name="startIndex">Startindex of the first Sample that will be processed.</param>
        void Initialize(int startIndex);
    }


    /// <summary>
    /// Identifies the operation that is performed upon two values.  
    /// </summary>
    public enum ThresholdOperator
    {
        /// <summary>
        /// An "A > B". type test.  
        /// </summary>
        Greater,
        
        /// <summary>
        /// An "A >= B". type test.
        /// </summary>
        GreaterOrEqual,
        
        /// <summary>
        /// An "A &lt; B". type test.
        /// </summary>
        Less,


        /// <summary>
        /// An "A &lt;= B". type test.
        /// </summary>
        LessOrEqual,

        GreaterThan = Greater, GreaterThanOrEqual = GreaterOrEqual, LessThan = Less, LessThanOrEqual = LessOrEqual
    }
}
