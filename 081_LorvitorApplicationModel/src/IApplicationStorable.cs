namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Trivial interface used for any component that can store settings in the application
    /// </summary>
    public interface IApplicationStorable
    {
        /// <summary>
        /// Saves settings
        /// </summary>
        void Apply(IApplication application);

        /// <summary>
        /// Initializes the object from settings
        /// </summary>
        void Initialize(IApplication application);
    }
}
