using System.Data;
using BraneRix.Workflow.Engine;

/// <summary>
/// ExportValueCollection (written from its callers): one run's exported values, each under its key (a
/// parameter's label), as one CSV row. TextExportItem writes the header of the first collection (uk) and then each
/// collection's row (ToString), through CsvWriter.
/// </summary>
sealed class ExportValueCollection
{
    readonly DataTable values = new DataTable();

    internal void Add(string key, string value)
    {
        if (!values.Columns.Contains(key))
            values.Columns.Add(key);
        if (values.Rows.Count == 0)
            values.Rows.Add(values.NewRow());
        values.Rows[0][key] = value;
    }

    internal string uk()
    {
        return CsvWriter.WriteToString(values.Clone(), true, false);
    }

    public override string ToString()
    {
        return CsvWriter.WriteToString(values, false, false);
    }
}
