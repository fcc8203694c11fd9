namespace MiniUi.Core.Contracts.Services
{
    /// <summary>
    /// Provides services to bring the window to the front.
    /// </summary>
    public interface IBringWindowToFrontService
    {
        /// <summary>
        /// Bring the app window to the front.
        /// </summary>
        void BringAppWindowToFront();
    }
}
