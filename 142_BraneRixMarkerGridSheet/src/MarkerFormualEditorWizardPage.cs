/*
 * Wizard page where the user types a formula over the model's columns, helped by three lists whose
 * double-click inserts a column name, a library function or an operator at the caret. Each edit
 * restarts a timer. When the timer ticks, the formula is test-evaluated with every named column
 * bound to zero, and the warning icon and label are shown or hidden to match. The owning wizard
 * reads the final text through Formula.
 */
using System;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using BraneRix.MarkerGridSheet.Resources;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.UI.Forms;

namespace BraneRix.MarkerGridSheet
{
	/// <summary>
	/// 
	/// </summary>
	public class MarkerFormualEditorWizardPage
		: WizardPage
	{
		#region Private Fields

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _formulaTextBox;
		/// <summary>
		/// Debounce timer for validation. No Interval is set in InitializeComponent, so it runs at
		/// the Windows Forms default of 100 ms.
		/// </summary>
		private System.Windows.Forms.Timer _refreshStatusTimer;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListBox _operatorListBox;
		private System.Windows.Forms.ListBox _functionListBox;
		private System.Windows.Forms.ListBox _columnListBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.PictureBox _warningPictureBox;
		private System.Windows.Forms.Label _warningLabel;
		/// <summary>
		/// Supplies the column names both for the column list and for the trial bindings in
		/// IsValid.
		/// </summary>
		private readonly MarkerModel _model;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// 
		/// </summary>
		public MarkerFormualEditorWizardPage(
			MarkerModel model
			)
		{
			InitializeComponent();
			// When the current culture separates list items with a comma, every semicolon in
			// label5's text is replaced by a comma.
			if (System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator == ",")
			{
				label5.Text = label5.Text.Replace(";", ",");
			}
			_model = model;
			Title = Strings.FormulaWizardTitle;
			base.Description = Strings.FormulaWizardDescription;
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// 
		/// </summary>
		public override bool IsValid
		{
			get
			{
				// A fresh engine is built on each call, so no bindings carry over from an earlier
				// check.
				var calc = new CalcQuick();

				foreach (var col in _model.Columns)
				{
					if (!string.IsNullOrEmpty(col.Name))
					{
						// Every column with a non-empty name is bound to "0", so a formula that
						// names those columns can be evaluated without real data.
						calc[col.Name] = 0.0d.ToString();
					}
				}
				try
				{
					// The leading "=" makes the engine parse the text as a formula. Only a
					// "#NAME?" result or a thrown exception marks it invalid, and every other
					// result passes.
					var result = calc.ParseAndCompute("=" + _formulaTextBox.Text);
					if (result == "#NAME?")
					{
						return false;
					}
				}
				catch
				{
					return false; // formula is not valid
				}

				return true;
			}
		}

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Stopping first restarts the countdown on every keystroke. Empty text leaves the timer
		/// stopped, so the warning keeps its last state.
		/// </summary>
		private void _formulaTextBox_TextChanged(object sender, EventArgs e)
		{
			_refreshStatusTimer.Stop();
			if (!string.IsNullOrEmpty(_formulaTextBox.Text))
			{
				_refreshStatusTimer.Start();
			}
		}

		private void _refreshStatusTimer_Tick(object sender, EventArgs e)
		{
			_refreshStatusTimer.Stop();
			// The local holds the negated result, so it is true when the formula fails, and in
			// that case both warning controls become visible.
			bool isValid = !IsValid;
			_warningLabel.Visible = isValid;
			_warningPictureBox.Visible = isValid;
			RaiseStatusChanged();
		}

		#endregion Private Methods

		#region Public Properties

		/// <summary>
		/// 
		/// </summary>
		public string Formula
		{
			get
			{
				return _formulaTextBox.Text;
			}
		}

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Column names skip empty ones, and function names are lowercased with "()" appended. The
		/// designer marks both of these lists Sorted, while the operators keep the order added
		/// here.
		/// </summary>
		private void FormualEditorWizardPage_Load(object sender, EventArgs e)
		{
			foreach (var col in _model.Columns)
			{
				if (!string.IsNullOrEmpty(col.Name))
				{
					_columnListBox.Items.Add(col.Name);
				}
			}
			var calc = new CalcQuick();
			foreach (string func in calc.Engine.LibraryFunctions.Keys)
			{
				_functionListBox.Items.Add(func.ToLower() + "()");
			}
			_operatorListBox.Items.Add("+");
			_operatorListBox.Items.Add("-");
			_operatorListBox.Items.Add("*");
			_operatorListBox.Items.Add("/");
			_operatorListBox.Items.Add("=");
			_operatorListBox.Items.Add(">");
			_operatorListBox.Items.Add("<");
			_operatorListBox.Items.Add(">=");
			_operatorListBox.Items.Add("<=");
		}

		private void _columnListBox_DoubleClick(object sender, EventArgs e)
		{
			if (_columnListBox.SelectedItem != null)
			{
				// The column name is wrapped in brackets. For example, with "2*" and the caret at
				// 2, column "Amp" gives "2*[Amp]" and the caret moves to 7, the end of the insert.
				string insert = string.Format("[{0}]", _columnListBox.SelectedItem);
				int caret = _formulaTextBox.SelectionStart;

				// Assigning Text fires TextChanged, which restarts validation, and it also moves
				// the caret, so SelectionStart is set again afterwards.
				_formulaTextBox.Text = _formulaTextBox.Text.Insert(caret, insert);
				_formulaTextBox.SelectionStart = caret + insert.Length;

				// Focus returns to the text box so typing can continue at the new caret.
				_formulaTextBox.Focus();
			}
		}

		private void _functionListBox_DoubleClick(object sender, EventArgs e)
		{
			if (_functionListBox.SelectedItem != null)
			{
				string itemString = _functionListBox.SelectedItem.ToString();
				string insert = itemString;
				int caret = _formulaTextBox.SelectionStart;
				int cursorEnd = itemString.Length;
				// The caret lands just after the opening parenthesis. For example, inserting
				// "sum()" at caret 0 gives parenIndex 3 and a new caret of 4, between the
				// parentheses.
				int parenIndex = itemString.IndexOf("(");
				if (parenIndex >= 0)
				{
					cursorEnd = parenIndex;
				}

				_formulaTextBox.Text = _formulaTextBox.Text.Insert(caret, insert);
				_formulaTextBox.SelectionStart = caret + cursorEnd + 1;

				_formulaTextBox.Focus();
			}
		}

		private void _operatorListBox_DoubleClick(object sender, EventArgs e)
		{
			if (_operatorListBox.SelectedItem != null)
			{
				// Operators are inserted exactly as listed, and the caret moves past them.
				string insert = _operatorListBox.SelectedItem.ToString();
				int caret = _formulaTextBox.SelectionStart;

				_formulaTextBox.Text = _formulaTextBox.Text.Insert(caret, insert);
				_formulaTextBox.SelectionStart = caret + insert.Length;

				_formulaTextBox.Focus();
			}
		}

		#endregion Private Methods

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The container also owns the refresh timer, because the timer was created with
				// components.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerFormualEditorWizardPage));
			this.label1 = new System.Windows.Forms.Label();
			this._formulaTextBox = new System.Windows.Forms.TextBox();
			this._refreshStatusTimer = new System.Windows.Forms.Timer(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this._operatorListBox = new System.Windows.Forms.ListBox();
			this._functionListBox = new System.Windows.Forms.ListBox();
			this._columnListBox = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._warningPictureBox = new System.Windows.Forms.PictureBox();
			this._warningLabel = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._warningPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _formulaTextBox
			// 
			resources.ApplyResources(this._formulaTextBox, "_formulaTextBox");
			this._formulaTextBox.Name = "_formulaTextBox";
			this._formulaTextBox.TextChanged += new System.EventHandler(this._formulaTextBox_TextChanged);
			// 
			// _refreshStatusTimer
			// 
			this._refreshStatusTimer.Tick += new System.EventHandler(this._refreshStatusTimer_Tick);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this._operatorListBox);
			this.groupBox1.Controls.Add(this._functionListBox);
			this.groupBox1.Controls.Add(this._columnListBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _operatorListBox
			// 
			resources.ApplyResources(this._operatorListBox, "_operatorListBox");
			this._operatorListBox.FormattingEnabled = true;
			this._operatorListBox.Name = "_operatorListBox";
			this._operatorListBox.DoubleClick += new System.EventHandler(this._operatorListBox_DoubleClick);
			// 
			// _functionListBox
			// 
			resources.ApplyResources(this._functionListBox, "_functionListBox");
			this._functionListBox.FormattingEnabled = true;
			this._functionListBox.Name = "_functionListBox";
			this._functionListBox.Sorted = true;
			this._functionListBox.DoubleClick += new System.EventHandler(this._functionListBox_DoubleClick);
			// 
			// _columnListBox
			// 
			resources.ApplyResources(this._columnListBox, "_columnListBox");
			this._columnListBox.FormattingEnabled = true;
			this._columnListBox.Name = "_columnListBox";
			this._columnListBox.Sorted = true;
			this._columnListBox.DoubleClick += new System.EventHandler(this._columnListBox_DoubleClick);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _warningPictureBox
			// 
			this._warningPictureBox.Image = ((System.Drawing.Image)(Images.Warning_Dark));
			resources.ApplyResources(this._warningPictureBox, "_warningPictureBox");
			this._warningPictureBox.Name = "_warningPictureBox";
			this._warningPictureBox.TabStop = false;
			// 
			// _warningLabel
			// 
			resources.ApplyResources(this._warningLabel, "_warningLabel");
			this._warningLabel.Name = "_warningLabel";
			// 
			// MarkerFormualEditorWizardPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._warningLabel);
			this.Controls.Add(this._warningPictureBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._formulaTextBox);
			this.Controls.Add(this.label1);
			this.Name = "MarkerFormualEditorWizardPage";
			this.Load += new System.EventHandler(this.FormualEditorWizardPage_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._warningPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Windows Form Designer generated code

		#endregion Component Designer generated code
	}
}
