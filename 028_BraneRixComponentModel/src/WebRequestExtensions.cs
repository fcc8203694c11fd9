namespace BraneRix.ComponentModel
{
	using System;
	using System.Net;

	/// <summary>
	/// Response helpers for servers that report non-200 status codes as WebException.
	/// </summary>
	public static class WebRequestExtensions
	{
		/// <summary>
		/// Sometimes in the server settings considering non 
		/// 200 http status code as exceptions(WebException) is enabled.
		/// This method returns the response even in that case
		/// </summary>
		public static WebResponse BetterEndGetResponse(this WebRequest request, IAsyncResult asyncResult)
		{
			// Ends an asynchronous request and returns the error response instead of throwing, so
			// callers can read the status code and body.
			try
			{
				return request.EndGetResponse(asyncResult);
			}
			catch (WebException ex)
			{
				// Only a failure without a response, such as a connection or timeout error, is
				// rethrown.
				if (ex.Response != null)
				{
					return ex.Response;
				}

				throw;
			}
		}

		/// <summary>
		/// Sometimes in the server settings considering non 
		/// 200 http status code as exceptions(WebException) is enabled.
		/// This method returns the response even in that case
		/// </summary>
		public static WebResponse BetterGetResponse(this WebRequest request) {
			// Same as the asynchronous form: an HTTP error response is returned, not thrown.
			try
			{
				return request.GetResponse();
			}
			catch (WebException ex)
			{
				if (ex.Response != null)
				{
					return ex.Response;
				}

				throw;
			}
		}
	}
}
