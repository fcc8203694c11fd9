/*
 * Collects ConfigKeyWalker items, merging any that compare equal, and writes them to a spreadsheet
 * sheet. The sheet gets a bold, underlined header row of fixed column names, then one row per
 * non-null item, starting two rows below the header.
 */
using System;
using System.Collections.Generic;

sealed class DistinctItemWalker
{
    List<ConfigKeyWalker> items;
    public DistinctItemWalker()
    {
        this.items = new List<ConfigKeyWalker>();
    }

    internal void AddOrMerge(ConfigKeyWalker item)
    {
        // Find returns the first item for which == holds, using whatever that operator means for
        // ConfigKeyWalker.
        ConfigKeyWalker existing = items.Find(delegate(ConfigKeyWalker candidate)
        {
            return candidate == item;
        });
        // A match absorbs the new item through Merge and the list does not grow; otherwise the item
        // is appended in arrival order.
        if (existing != null) existing.Merge(item);
        else items.Add(item);
    }

    /// <summary>
    /// Each of the other collection's items goes through AddOrMerge, so an item equal to one
    /// already held merges into it instead of being duplicated.
    /// </summary>
    internal void Merge(DistinctItemWalker other)
    {
        foreach (ConfigKeyWalker item in other.items)
        {
            this.AddOrMerge(item);
        }
    }

    /// <summary>
    /// The order is fixed, and a name's position here is its 1-based column number in WriteTo.
    /// </summary>
    IEnumerable<string> ColumnNames()
    {
        yield return "Date";
        yield return "Batch";
        yield return "Site";
        yield return "AG";
        yield return "Cell";
        yield return "Service";
        yield return "Class";
        yield return "Rating";
        yield return "Status";
        yield return "Val1";
        yield return "Val2";
        yield return "Val3";
        yield return "Note";
        yield return "File";
        yield return "Category";
        yield return "Cat1";
        yield return "Cat2";
        yield return "Cat3";
        yield return "Cat4";
        yield return "Cat5";
        yield return "Cat6";
        yield return "Cat7";
        yield return "Cat8";
    }

    internal void WriteTo(DataDynamics.SpreadBuilder.DDSheet sheet)
    {
        int column = 1;
        int row = 1;
        object value;

        foreach (string name in this.ColumnNames())
        {
            DataDynamics.SpreadBuilder.Cells.DDCell cell = sheet.Cell(row, column);
            cell.SetValue(name);
            cell.FontBold = true;
            cell.BorderBottomStyle = DataDynamics.SpreadBuilder.Style.BorderLineStyle.Thin;
            column++;
        }
        // Row 2 is left empty, so data starts at row 3 under the header in row 1.
        row += 2;
        foreach (ConfigKeyWalker item in this.items)
        {
            if (item != null)
            {
                column = 1;
                // The column number advances for every name, even one the item lacks, so a value
                // always lands under its header. An item holding only Site writes to column 3.
                foreach (string name in this.ColumnNames())
                {
                    if (item.HasKey(name))
                    {
                        DataDynamics.SpreadBuilder.Cells.DDCell cell = sheet.Cell(row, column);
                        value = item[name];
                        if (value != null)
                        {
                            if (value is string || value is DateTime)
                            {
                                cell.SetValue(value.ToString());
                            }
                            else
                            {
                                try
                                {
                                    cell.SetValue(Convert.ToDouble(value));
                                }
                                catch
                                {
                                    cell.SetValue(value.ToString());
                                }
                            }
                        }
                    }
                    column++;
                }
                // The row number advances only for non-null items, so null entries leave no blank
                // lines.
                row++;
            }
        }
    }
}
