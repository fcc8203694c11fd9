/*
 * Export output formats, numbered one through seven after None.
 */
using System;

namespace Lorvitor.ApplicationModel
{
	[Flags]
	public enum ExportFormat
	{
		None = 0,
		Pdf = 1,
		Text = 2,
		Rtf = 3,
		Excel = 4,
		Image = 5,
		Html = 6,
		Csv = 7
	}
}
