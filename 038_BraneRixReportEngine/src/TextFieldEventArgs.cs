/*
 * Carries a field name to handlers, which can supply a Value or set KeepField.
 */
using System;

namespace BraneRix.ReportEngine
{
	public class TextFieldEventArgs : EventArgs
	{
		public string FieldName { get; private set; }

		public string Value { get; set; }

		public bool KeepField { get; set; }

		public TextFieldEventArgs(string fieldName)
		{
			FieldName = fieldName;
		}
	}
}
