namespace Lorvitor.ApplicationModel.SheetModels
{
    /// <summary>
    /// A grid column as a sheet model stores it: its caption (description) and its width. The sheets
    /// hand these to their models, which keep the two lists
    /// side by side.
    /// </summary>
    public class ColumnInfo
    {
        public ColumnInfo(string description, int width)
        {
            Description = description;
            Width = width;
        }

        public string Description { get; }

        public int Width { get; }
    }
}
