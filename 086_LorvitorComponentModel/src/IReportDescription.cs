/*
 * A named, categorised report with its content held as raw bytes.
 */
namespace Lorvitor.ComponentModel
{
    public interface IReportDescription
    {
        string Name { get; set; }
        string Category { get; set; }
        byte[] Content { get; set; }
        bool Global { get; }
    }
}
