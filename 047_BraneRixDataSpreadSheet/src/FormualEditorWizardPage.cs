/*
 * Presents a wizard page where the user types a formula over the grid's named columns. Three list
 * boxes help by inserting column references, functions and operators at the caret. Each edit
 * restarts a timer. When the timer fires, the page test-computes the formula with every named
 * column set to 0, shows or hides a warning, and raises a status change so the wizard re-reads
 * IsValid. Formula returns the raw text, without the leading "=" that validation adds.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing.FunctionParsing;
using BraneRix.UI.Forms;

namespace BraneRix.DataSpreadSheet
{
	public class FormualEditorWizardPage : WizardPage
	{
		private readonly SignalGridModel _model;
		IContainer components;
		Label label1;
		TextBox _formulaTextBox;
		Timer _refreshStatusTimer;
		GroupBox groupBox1;
		Label label4;
		ListBox _operatorListBox;
		ListBox _functionListBox;
		ListBox _columnListBox;
		Label label3;
		Label label2;
		Label _examplesLabel;
		private PictureBox _warningPictureBox;
		private Label _warningLabel;

	    public FormualEditorWizardPage(SignalGridModel model)
		{
			InitializeComponent();
			_model = model;
			Title = Resources.Strings.FormulaWizardTitle;
			Description = Resources.Strings.FormulaWizardDescription;
			// When the culture's decimal separator is a comma, every comma in the examples text is
			// shown as a semicolon instead.
			if( System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," )
				_examplesLabel.Text = _examplesLabel.Text.Replace( ",", ";" );
		}

		public override bool IsValid
		{
			get
			{
				// Empty text is never valid, so the wizard cannot finish with no formula.
				if( string.IsNullOrEmpty( _formulaTextBox.Text ) )
					return false;

				var quickCalc = new CalcQuick();
				// Each named column becomes a variable holding zero, formatted in the current
				// culture, so column references resolve during the trial parse. Unnamed columns
				// are skipped.
				foreach( var column in _model.Columns )
					if( !string.IsNullOrEmpty( column.Name ) )
						quickCalc[ column.Name ] = 0.0.ToString();

				try
				{
					// Only a "#NAME?" result or a thrown exception makes the formula invalid. Any
					// other result, whatever its value, counts as valid.
					if( quickCalc.ParseAndCompute( "=" + _formulaTextBox.Text ) == "#NAME?" )
						return false;
				}
				catch
				{
					return false;
				}
	
				return true;
			}
		}

		void _formulaTextBox_TextChanged( object sender, System.EventArgs e )
		{
			// Stop then Start restarts the interval, so validation runs once after typing pauses.
			// For empty text the timer stays stopped, and the warning keeps its last state.
			_refreshStatusTimer.Stop();
			if( !string.IsNullOrEmpty( _formulaTextBox.Text ) )
				_refreshStatusTimer.Start();
		}
		void _refreshStatusTimer_Tick( object sender, System.EventArgs e )
		{
			// Stopping first makes each restart produce exactly one validation pass.
			_refreshStatusTimer.Stop();

            bool warningVisible = !IsValid;
            _warningLabel.Visible = warningVisible;
            _warningPictureBox.Visible = warningVisible;

            RaiseStatusChanged();
		}

		public string Formula
		{
			get { return _formulaTextBox.Text; }
		}

		void FormualEditorWizardPage_Load( object sender, System.EventArgs e )
		{
			// Fills the pickers on load. Column names come from the model and are skipped if
			// empty. Functions come from the engine's library, lower-cased with "()" appended.
			foreach( var column in _model.Columns )
				if( !string.IsNullOrEmpty( column.Name ) )
					_columnListBox.Items.Add( column.Name );

			var quickCalc = new CalcQuick();
			foreach( string function in quickCalc.Engine.LibraryFunctions.Keys )
				_functionListBox.Items.Add( function.ToLower()+"()" );

			_operatorListBox.Items.Add( "+" );
			_operatorListBox.Items.Add( "-" );
			_operatorListBox.Items.Add( "*" );
			_operatorListBox.Items.Add( "/" );
			_operatorListBox.Items.Add( "=" );
			_operatorListBox.Items.Add( ">" );
			_operatorListBox.Items.Add( "<" );
			_operatorListBox.Items.Add( ">=" );
			_operatorListBox.Items.Add( "<=" );
		}

		void _columnListBox_DoubleClick( object sender, System.EventArgs e )
		{
			if( _columnListBox.SelectedItem != null )
			{
				// Inserts "[name]" at the caret and moves the caret past it. Example: text "a+",
				// caret 2, column X gives "a+[X]" with caret 5. Selected text is not replaced.
				var insert = "[" + _columnListBox.SelectedItem + "]";
				var selectPosition = _formulaTextBox.SelectionStart;
				_formulaTextBox.Text = _formulaTextBox.Text.Insert( selectPosition, insert );
				_formulaTextBox.SelectionStart = selectPosition + insert.Length;
				_formulaTextBox.Focus();
			}
		}
		void _functionListBox_DoubleClick( object sender, System.EventArgs e )
		{
			if( _functionListBox.SelectedItem != null )
			{
				var insert = _functionListBox.SelectedItem.ToString();
				var selectPosition = _formulaTextBox.SelectionStart;
				var selectionOffset = insert.Length;
				// The caret goes just after "(". For "sum()" inserted at 0, IndexOf gives 3 and
				// the caret lands at 4, between the parentheses. Every item added on load contains
				// "(".
				var x = insert.IndexOf( "(" );
				if( x >= 0 )
					selectionOffset = x;

				_formulaTextBox.Text = _formulaTextBox.Text.Insert( selectPosition, insert );
				_formulaTextBox.SelectionStart = selectPosition + selectionOffset + 1;
				_formulaTextBox.Focus();
			}
		}
		void _operatorListBox_DoubleClick( object sender, System.EventArgs e )
		{
			if( _operatorListBox.SelectedItem != null )
			{
				var insert = _operatorListBox.SelectedItem.ToString();
				var selectPosition = _formulaTextBox.SelectionStart;
				_formulaTextBox.Text = _formulaTextBox.Text.Insert( selectPosition, insert );
				_formulaTextBox.SelectionStart = selectPosition + insert.Length;
				_formulaTextBox.Focus();
			}
		}



		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// The timer is created inside components, so Dispose releases it along with the container.
		/// </summary>
		void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormualEditorWizardPage));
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
            this._examplesLabel = new System.Windows.Forms.Label();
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
            // _examplesLabel
            // 
            resources.ApplyResources(this._examplesLabel, "_examplesLabel");
            this._examplesLabel.Name = "_examplesLabel";
            // 
            // _warningPictureBox
            // 
            this._warningPictureBox.Image = global::Lorvitor.CommonImages.Images.Warning_Dark;
            resources.ApplyResources(this._warningPictureBox, "_warningPictureBox");
            this._warningPictureBox.Name = "_warningPictureBox";
            this._warningPictureBox.TabStop = false;
            // 
            // _warningLabel
            // 
            resources.ApplyResources(this._warningLabel, "_warningLabel");
            this._warningLabel.Name = "_warningLabel";
            // 
            // FormualEditorWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._warningLabel);
            this.Controls.Add(this._warningPictureBox);
            this.Controls.Add(this._examplesLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._formulaTextBox);
            this.Controls.Add(this.label1);
            this.Name = "FormualEditorWizardPage";
            this.Load += new System.EventHandler(this.FormualEditorWizardPage_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._warningPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
