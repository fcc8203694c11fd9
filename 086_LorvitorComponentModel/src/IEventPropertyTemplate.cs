namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Describes a custom property of an event type
    /// </summary>
    public interface IEventPropertyTemplate
    {
        /// <summary>
        /// Name identifies the property; Label and Unit are for display.
        /// </summary>
        string Name { get; }
        string Label { get; }
        string Unit { get; }
    }
}
