/*
 * Contract exposing an array of DataDescription items through a getter.
 */
namespace BraneRix.ComponentModel
{
    public interface IDataDescriptions
    {
        DataDescription[] Descriptions { get; }
    }
}
