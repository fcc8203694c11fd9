namespace MiniUi.Core.Contracts.Abstractions
{
    /// <summary>
    /// Provides common functionality on the Application object.
    /// </summary>
    public interface IApplicationCurrent
    {
        /// <summary>
        /// Exits the application.
        /// </summary>
        void Exit();
    }
}
