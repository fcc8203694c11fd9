namespace Lorvitor.RecordingTypes
{
    /// <summary>
    /// A value with the title a list shows for it (came with no part; written from RecordingTypeForm, which binds
    /// combo boxes to lists of these with ValueMember "Value" and DisplayMember "Title").
    /// </summary>
    public class ValueTitlePair<TValue, TTitle>
    {
        public ValueTitlePair(TValue value, TTitle title)
        {
            Value = value;
            Title = title;
        }

        public TValue Value { get; }

        public TTitle Title { get; }
    }
}
