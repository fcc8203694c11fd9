/*
 * Keeps an optional string label with a list of object items.
 */
using System.Collections.Generic;

internal sealed partial class LabeledItemList
{
    private List<object> items;
    private string label;

    /// <summary>
    /// The label defaults to null, and each instance gets its own new empty list.
    /// </summary>
    public LabeledItemList(string label = null)
    {
        StoreLabel(label);
        StoreItems(new List<object>());
    }
}
