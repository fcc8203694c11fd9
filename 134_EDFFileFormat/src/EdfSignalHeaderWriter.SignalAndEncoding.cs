using System.Text;
using BraneRix.DataEngine.EDFFileFormat;

// Written from its callers (EdfSignalHeaderWriter's field writers, EDFExport): the signal whose header
// fields are written, and the header's text encoding (EDF headers are ASCII).
internal abstract partial class EdfSignalHeaderWriter
{
    protected abstract EDFSignalInfo Signal { get; }

    protected virtual Encoding Encoding => Encoding.ASCII;
}
