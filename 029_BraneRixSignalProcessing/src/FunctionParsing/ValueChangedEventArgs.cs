/*
 * Event data carrying the row index, column index and new string value of a changed cell; all
 * three can be reassigned after construction.
 */
using System;

namespace BraneRix.SignalProcessing.FunctionParsing {
	public class ValueChangedEventArgs : EventArgs {
		private int row;
		private int col;
		private string val;

		public ValueChangedEventArgs(int row, int col, string value) {
			this.row = row;
			this.col = col;
			this.val = value;
		}

		public int RowIndex {
			get { return row;}
			set { row = value; }
		}

		public int ColIndex {
			get { return col;}
			set { col = value; }
		}

		public string Value {
			get { return val;}
			set { val = value; }
		}
	}
}
