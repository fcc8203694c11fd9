/*
 * Appends ExportValueCollection text to a CSV file. Items for the same path are collected through
 * Join, and Export writes them in order as UTF-8, appending to any existing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BraneRix.ComponentModel;

sealed class TextExportItem : IExportableItem
{
    String fileName;

	List<ExportValueCollection> values = new List<ExportValueCollection>();

	public TextExportItem(String folder, String name, ExportValueCollection item)
	{
		if (String.IsNullOrEmpty(name))
		{
			// A null or empty name writes to default.csv.
			name = "default";
		}
		this.fileName = Path.Combine(folder, name + ".csv");
        this.values.Add(item);
	}

	public Boolean Join(IExportableItem item)
	{
		if ((Object) item != (Object) this)
		{
			TextExportItem other = (Object) item as TextExportItem;
			Boolean same = other != null && other.fileName == this.fileName;
			if (same)
			{
				values.AddRange(other.values);
			}
			return same;
		}
		else
            return true;
	}


	public void Export()
	{
        TextWriter writer = null;
		Boolean first = true;

		try
		{
			writer = new System.IO.StreamWriter(fileName, true, Encoding.UTF8);
			foreach (ExportValueCollection value in values)
			{
				// Only the first collection's uk() text is written, once, ahead of the first
				// value's text.
				if (first)
				{
					writer.Write(value.uk());
				}
				first = false;
				writer.Write(value.ToString());
			}
		}
		finally
		{
			// The writer is closed even if a write throws.
			if (writer != null)
				writer.Close();
		}
	}
}
