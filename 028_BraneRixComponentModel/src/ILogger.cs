/*
 * Writes messages at three levels, Info, Warning and Error. Each level has four overloads: a
 * message alone, or a message with a category, a data object, or both. The logger also has an open
 * state, handled apart from the write methods.
 */
namespace BraneRix.ComponentModel
{
    public interface ILogger
    {
        #region Info

        void Info(string message, string category, object data);

        void Info(string message, string category);

        void Info(string message, object data);

        void Info(string message);

        #endregion

        #region Warning

        void Warning(string message, string category, object data);

        void Warning(string message, string category);

        void Warning(string message, object data);

        void Warning(string message);

        #endregion

        #region Error

        void Error(string message, string category, object data);

        void Error(string message, string category);

        void Error(string message, object data);

        void Error(string message);

        #endregion


        /// <summary>
        /// IsOpen, Open and Close expose that open state; none of the write methods return a value.
        /// </summary>
        bool IsOpen { get; }

        void Open();

        void Close();

        /// <summary>
        /// Align logger with write actions
        /// </summary>
        void WriteIsWaiting();
    }
}
