using System.Collections.Generic;

/// <summary>
/// The rest of LabeledItemList (written: the part has only its constructor): the setters the
/// constructor calls (StoreLabel, StoreItems) and the members StatisticalInterpreter uses for a parsed method call,
/// its name (label) and its arguments (items).
/// </summary>
internal sealed partial class LabeledItemList
{
    private void StoreLabel(string value) => label = value;

    private void StoreItems(List<object> value) => items = value;

    public void SetLabel(string value) => label = value;

    public List<object> GetItems() => items;
}
