using System;

namespace BraneRix.SignalProcessing.IPP
{

	/**
	 * The exception thrown by the signal processing ipp module
	 */
	public class IPPException : Exception
	{
		private ErrorHandling.StatusCodes m_stat_code;

		/**
		 * Sets the internal status code
		 */
		public  IPPException( ErrorHandling.StatusCodes code ) 
		{
			// Only the code is kept; no message is passed to the base exception.
			m_stat_code = code;
		}
		
		/**
		 * Returns the error message.
		 */
		public override string ToString()
		{
			// Gives Message alone, without the type name and stack trace that Exception.ToString
			// would add.
			return Message;
		}

		/**
		 * Returns the StatusCode for this exception.
		 */
		public ErrorHandling.StatusCodes StatusCode 
		{
			get { return m_stat_code; }
		}
	}
}
