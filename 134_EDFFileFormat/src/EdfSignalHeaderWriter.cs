/*
 * Writes the per-signal fields of an EDF header, one method per fixed-width field, through the
 * class's Signal and Encoding members. The widths follow the EDF signal header: 16 for the label,
 * 80 for the transducer, 8 each for the dimension, the four limits and the sample count, 80 for
 * prefiltering and 32 reserved, 256 bytes in all. The caller sets the call order, which the EDF
 * layout fixes field by field across all signals.
 */
using System.IO;
using BraneRix.DataEngine.EDFFileFormat.Properties;
using BraneRix.DataEngine.EDFFileFormat;
using Lorvitor.SystemUtilities.Extensions;
using Lorvitor.SystemUtilities;

internal abstract partial class EdfSignalHeaderWriter
{
    protected EdfSignalHeaderWriter() { }

    public void WriteLabel(BinaryWriter writer)
    {
        // The label passes through SanitizeLabel before it is fitted to the 16-byte field.
        EDFWriterHelper.WriteString(writer, EDFWriterHelper.SanitizeLabel(Signal.Label), 16, Encoding);
    }

    /// <summary>
    /// The transducer field is always written blank, whatever the signal holds.
    /// </summary>
    public void WriteTransducerPadding(BinaryWriter writer)
    {
        EDFWriterHelper.WriteEmptyString(writer, 80, Encoding);
    }

    public void WritePhysicalDimension(BinaryWriter writer)
    {
        EDFWriterHelper.WriteString(writer, Signal.UnitWithScaling, 8, Encoding);
    }

    public void WritePhysicalMinimum(BinaryWriter writer)
    {
        // Physical limits are doubles, converted to text by DoubleUtils before they go into the
        // 8-byte field.
        EDFWriterHelper.WriteString(writer, DoubleUtils.DoubleValueToString(Signal.PhysicalMinimum), 8, Encoding);
    }

    public void WritePhysicalMaximum(BinaryWriter writer)
    {
        EDFWriterHelper.WriteString(writer, DoubleUtils.DoubleValueToString(Signal.PhysicalMaximum), 8, Encoding);
    }

    public void WriteDigitalMinimum(BinaryWriter writer)
    {
        EDFWriterHelper.WriteString(writer, Signal.DigitalMinimum.ToString(), 8, Encoding);
    }

    public void WriteDigitalMaximum(BinaryWriter writer)
    {
        EDFWriterHelper.WriteString(writer, Signal.DigitalMaximum.ToString(), 8, Encoding);
    }

    /// <summary>
    /// Prefiltering is also always written blank.
    /// </summary>
    public void WritePrefilteringPadding(BinaryWriter writer)
    {
        EDFWriterHelper.WriteEmptyString(writer, 80, Encoding);
    }

    public void WriteSamplesPerRecord(BinaryWriter writer)
    {
        EDFWriterHelper.WriteString(writer, Signal.NumberOfSamplesInDataRecord.ToString(), 8, Encoding);
    }
    public void WriteReservedPadding(BinaryWriter writer)
    {
        EDFWriterHelper.WriteEmptyString(writer, 32, Encoding);
    }
}
