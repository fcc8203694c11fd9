/*
 * A modal picker listing the formula function names that the given TextControl's tables report as
 * supported. Selecting an entry stores it in Function. OK or a double-click closes the dialog with
 * DialogResult.OK, and Cancel closes it with DialogResult.Cancel. After ShowDialog the caller
 * checks the result before reading Function.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
	/// <summary>
	/// This class implements a simple dialog for inserting functions
	/// </summary>
	internal class FunctionDialog : Form
	{
		/// <summary>
		/// Used only once, at construction, to read the supported functions.
		/// </summary>
		private TextControl _textControl ;

		/// <summary>
		/// Null until an entry is selected, then updated on every selection change. It keeps the
		/// last selection even after Cancel, so the dialog result must be checked first.
		/// </summary>
		public string Function { get ; private set ; }

		/// <summary>
		/// Handlers are wired after InitializeComponent because the controls are created there. The
		/// list is filled last.
		/// </summary>
		public FunctionDialog ( TextControl textControl )
		{
			InitializeComponent ( ) ;

			_textControl = textControl ;

			_supportedFunctionsListBox.SelectedIndexChanged += OnFunctionSelected ;
			_supportedFunctionsListBox.DoubleClick += OnListBoxDoubleClicked ;
			_okButton.Click += OnOkButtonClicked ;
			_cancelButton.Click += OnCancelButtonClicked ;
			
			PopulateFields ( ) ;
		}
		private void PopulateFields ( )
		{
			// ToArray<object> adapts the collection for AddRange; OnFunctionSelected casts entries
			// back to string, so it expects the entries to be strings.
			var funcDesc = _textControl.Tables.SupportedFormulaFunctions ;

			_supportedFunctionsListBox.Items.AddRange (
					funcDesc.ToArray < object > ( ) );
		}

		private void OnFunctionSelected ( object sender, System.EventArgs e )
		{
			Function = ( string ) _supportedFunctionsListBox.SelectedItem ;
		}

		/// <summary>
		/// Closes with OK at once; Function holds whatever selection the click left in place.
		/// </summary>
		private void OnListBoxDoubleClicked ( object sender, System.EventArgs e )
		{
			DialogResult = DialogResult.OK;
			Close ( ) ;
		}

		private void OnOkButtonClicked ( object sender, System.EventArgs e )
		{
			DialogResult = DialogResult.OK;
			Close ( ) ;
		}

		private void OnCancelButtonClicked ( object sender, System.EventArgs e )
		{
			// The designer also gives this button DialogResult.Cancel, so this handler sets the
			// same value.
			DialogResult = DialogResult.Cancel ;
			Close ( ) ;
		}
		#region Dispose

		protected override void Dispose ( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose ( ) ;
			}

			base.Dispose ( disposing ) ;
		}
		#endregion

		#region Component Designer generated code


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this._functionLabel = new System.Windows.Forms.Label ( );
			this._supportedFunctionsListBox = new System.Windows.Forms.ListBox ( );
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel ( );
			this._cancelButton = new System.Windows.Forms.Button ( );
			this._okButton = new System.Windows.Forms.Button ( );
			this.flowLayoutPanel1.SuspendLayout ( );
			this.SuspendLayout ( );
			// 
			// _functionLabel
			// 
			this._functionLabel.AutoSize = true;
			this._functionLabel.Location = new System.Drawing.Point(4, 6);
			this._functionLabel.Name = "_functionLabel";
			this._functionLabel.Size = new System.Drawing.Size(90, 13);
			this._functionLabel.TabIndex = 0;
			this._functionLabel.Text = "Select a function:";
			// 
			// _supportedFunctionsListBox
			// 
			this._supportedFunctionsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._supportedFunctionsListBox.FormattingEnabled = true;
			this._supportedFunctionsListBox.Location = new System.Drawing.Point(9, 22);
			this._supportedFunctionsListBox.Name = "_supportedFunctionsListBox";
			this._supportedFunctionsListBox.Size = new System.Drawing.Size(306, 171);
			this._supportedFunctionsListBox.TabIndex = 1;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this._cancelButton);
			this.flowLayoutPanel1.Controls.Add(this._okButton);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			// Right-to-left flow with Cancel added first puts Cancel at the right edge and OK to
			// its left, as the coordinates 242 and 161 show.
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 197);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(326, 37);
			this.flowLayoutPanel1.TabIndex = 2;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(242, 6);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 1;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(161, 6);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 0;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			// 
			// FunctionDialog
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(326, 234);
			// Without a control box the title bar has no close button, so the dialog closes
			// through the buttons, Escape or a double-click.
			this.ControlBox = false;
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this._supportedFunctionsListBox);
			this.Controls.Add(this._functionLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "FunctionDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Insert Function";
			this.flowLayoutPanel1.ResumeLayout ( false );
			this.ResumeLayout ( false );
			this.PerformLayout ();

		}

		#endregion

		private IContainer components ;
		private Label _functionLabel ;
		private ListBox _supportedFunctionsListBox ;
		private FlowLayoutPanel flowLayoutPanel1 ;
		private Button _cancelButton ;
		private Button _okButton ;
	}
}
