namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for plugins that can create derived signals.
    /// </summary>
    public interface IDerivedSignalPlugin : IPlugin
    {
        /// <summary>
        /// Category of the derived signal.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// How the derived signal is created and presented.
        /// </summary>
        DeriveType DerivedType { get; }

        /// <summary>
        /// Creates an instance of the derived signal.
        /// </summary>
        ISignal CreateSignal();

        /// <summary>
        /// Does the derived signal have advanced properties.
        /// </summary>
        bool HasAdvancedProperties { get; }

        /// <summary>
        /// Is the derived signal created automatically.
        /// </summary>
        bool IsAutomatic { get; }
    }
}
