/*
 * Settable data record for a feedback message, tagged with product, version and time zone, and
 * with a type that marks it as user-sent or exception-generated.
 */
namespace BraneRix.ComponentModel.WebModels
{
	public class FeedbackInfo
	{
		#region Type Declarations

		public enum FeedbackType
		{
			FromUser,
			Exception
		}

		#endregion

		public FeedbackInfo() { }

		public string Product { get; set; }

		public string Version { get; set; }

		public string TimeZone { get; set; }

		public string Message { get; set; }

		public FeedbackType Type { get; set; }
	}
}
