namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Delegate for adding rows to a <see cref="IRecordingPresentation"/>
    /// </summary>
    /// <param name="record">the new record instance</param>
    public delegate void AddRowInfoDelegate(Record record);
}
