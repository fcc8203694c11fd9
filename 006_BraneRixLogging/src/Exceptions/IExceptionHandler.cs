namespace BraneRix.Logging.Exceptions
{
    /// <summary>Handles an exception raised while a logger writes; opened and closed with the logger.</summary>
    public interface IExceptionHandler
    {
        void Handle(LoggerException exception);

        void Open();

        void Close();
    }
}
