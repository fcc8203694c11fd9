/*
 * Read-only name, label and unit of an event property.
 */
namespace BraneRix.ComponentModel
{
    public interface IEventPropertyTemplate
    {
        string Name { get; }
        string Label { get; }
        string Unit { get; }
    }
}
