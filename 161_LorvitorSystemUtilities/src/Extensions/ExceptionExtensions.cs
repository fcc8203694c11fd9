/*
 * Helpers for reading exception chains: joining the messages down the InnerException chain,
 * flattening AggregateException trees into line-separated messages, finding the first exception of
 * a requested type in the chain, and checking whether a WebException carries an HTTP 401 response.
 */
using System;
using System.Net;
using System.Text;

namespace Lorvitor.SystemUtilities.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns the original message plus all messages from inner exceptions
        /// </summary>
        public static string MessageWithInner(this Exception exception)
        {
            if (exception == null)
                return null;

            var sb = new StringBuilder();

            for (Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                // Messages for which HasContent is false are skipped; each kept message is
                // followed by a line break, so the result ends with a newline.
                if (ex.Message.HasContent())
                    sb.AppendLine(ex.Message);
            }
            return sb.ToString();
        }

        public static string FlattenMessage(
            this Exception exception)
        {
            if (exception == null)
                return null;

            if (exception is AggregateException ae)
            {
                string message = "";

                // Inner exceptions are flattened recursively, so nested aggregates expand to their
                // leaf messages; non-aggregate exceptions contribute only their own Message, not
                // their InnerException.
                foreach (var e in ae.InnerExceptions)
                    message += e.FlattenMessage() + Environment.NewLine;
                // Removes the trailing separator; it also strips any newline characters ending the
                // last message.
                return message.TrimEnd(Environment.NewLine.ToCharArray());
            }

            return exception.Message;
        }

        
        public static TException Unwrap<TException>(
            this Exception exception)
            where TException : Exception
        {
            if (exception == null)
                return null;
            // The walk starts at the exception itself, so a matching outer exception is returned;
            // InnerExceptions of an AggregateException other than its InnerException are not
            // searched.
            for (Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                if (ex is TException)
                    return ex as TException;
            }
            return null;
        }

        public static bool Contains<TException>(
            this Exception exception)
            where TException : Exception
        {
            // A null exception gives null from Unwrap and therefore false.
            return exception.Unwrap<TException>() != null;
        }


        public static bool IsUnauthorizedException(this WebException webException)
        {
            // False when there is no response or it is not an HTTP response.
            return webException.Response is HttpWebResponse response
                && response.StatusCode == HttpStatusCode.Unauthorized;
        }
    }
}
