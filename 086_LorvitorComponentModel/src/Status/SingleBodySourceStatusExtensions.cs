using System;

namespace Lorvitor.ComponentModel.Status
{
	/// <summary>
	/// Text form of a SingleBodySourceStatus and back. Written from its caller
	/// (SingleBodySourcePeriodInfo, which stores the ToString form and reads it back through Parse).
	/// </summary>
	public static class SingleBodySourceStatusExtensions
	{
		public static string ToText(this SingleBodySourceStatus status) => status.ToString();

		public static SingleBodySourceStatus Parse(this string text) =>
			(SingleBodySourceStatus) Enum.Parse(typeof(SingleBodySourceStatus), text, true);
	}
}
