namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// An interface for custom derived signals. Custom derived signals have a Properties object with custom properties.
    /// The latter is used to create the channel templates for the signal.
    /// </summary>
    public interface ICustomDerivedSignal : IDerivedSignal
    {
        /// <summary>
        /// Custom properties used to build the channel templates for the signal.
        /// </summary>
        PropertyBag Properties { get; set; }
    }
}
