/*
 * A parameter given by a definition string and a description.
 */
namespace BraneRix.ComponentModel
{
    public interface IParameter
    {
        string Definition { get; }
        string Description { get; }
    }
}
