/// <summary>
/// Treats the struct's single TaggedIntValue field as the first element of an inline array and
/// reads or writes element index through a pinned pointer, with no bounds check on index.
/// </summary>
struct ItemBuffer
{
    public unsafe TaggedIntValue entries;

    public unsafe TaggedIntValue this[int index]
    {
        get
        {
            fixed (TaggedIntValue* first = &entries)
            {
                return first[index];
            }
        }
        set
        {
            fixed (TaggedIntValue* first = &entries)
            {
                first[index] = value;
            }
        }
    }

}
