/*
 * Describes a stored report by name, category, content and type, and whether it is global.
 */
namespace BraneRix.ComponentModel
{
    public interface IReportDescription
    {
        string Name { get; set;}
        string Category { get; set;}
        string Content { get; set;}
        ReportType ReportType { get; }
        bool Global { get; }
    }
}
