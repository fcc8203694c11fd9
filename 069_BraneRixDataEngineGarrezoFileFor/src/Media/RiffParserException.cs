/*
 * Exception type for RIFF parsing errors, built on ApplicationException with the usual four
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace BraneRix.DataEngine.GarrezoFileFormat.Media
{
    public class RiffParserException : ApplicationException
    {
        public RiffParserException()
        {
        }
        public RiffParserException(string message) : base(message)
        {
        }
        public RiffParserException(string message, Exception inner) : base(message, inner)
        {
        }
        /// <summary>
        /// Used when a serialized instance is restored.
        /// </summary>
        public RiffParserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
