/*
 * Pairs each input with a validity flag and keeps the pairs in a list that also records whether it
 * has been finalized.
 */
using System.Collections.Generic;
using BraneRix.DetectorLibrary.Components;

internal sealed class XpneaInputEntry
{
    private XpneaInput input;
    private bool isValid;

    public XpneaInputEntry(XpneaInput input, bool isValid)
    {
        this.input = input;
        this.isValid = isValid;
    }
}

internal sealed class XpneaInputList
{
    private bool isFinalized;
    private List<XpneaInputEntry> entries;

    public XpneaInputList()
    {
        // Starts empty and not finalized.
        entries = new List<XpneaInputEntry>();
    }
}
