/*
 * Declares a callback that receives one Record and returns nothing.
 */
namespace BraneRix.ComponentModel
{
    public delegate void AddRowInfoDelegate(Record record);
}
