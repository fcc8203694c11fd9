using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Export formats, each assigned its own value from None (0) to Csv (7).
    /// </summary>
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
