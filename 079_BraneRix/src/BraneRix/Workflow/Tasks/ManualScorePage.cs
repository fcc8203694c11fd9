/*
 * Connects a wizard page to a ManualScoreTask. Setting Step copies the task's scorer name,
 * comments and group name into text boxes, gives the task to the checklist and coverage controls,
 * and subscribes to the task's state, reset and error events. Text box edits write back to the
 * task's properties. Task events lock or unlock the inputs, reload the page or show error icons.
 * Disposing the page removes those subscriptions.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Widgets;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel.Reporting;
using BraneRix.Workflow.Tasks.SingleInputSteps;
using BraneRix.Workflow.Tasks.Properties;
using BraneRix.Workflow.Tasks.UI;
using ISignalSheet = Lorvitor.ApplicationModel.ISignalSheet;
#endregion

namespace BraneRix.Workflow.Tasks
{
	/// <summary>
	/// Wizard page to set a step of type ManualScoreTask
	/// </summary>
	public class ManualScorePage : UserControl, IWorkflowWizardPage
	{
		/// <summary>
		/// Null until Step is given a value; Title and every handler read it without a null check,
		/// so Step must be set first.
		/// </summary>
		private ManualScoreTask _step;

		#region Constructor


		/// <summary>
		/// Constructor
		/// </summary>
		public ManualScorePage()
		{
			InitializeComponent();
			Disposed += new EventHandler( OnThis_Disposed );
		}
		#endregion

        void OnThis_Disposed( object sender, EventArgs e )
		{

			UnhookTask();
		}

		#region IWorkflowWizardPage properties

		/// <summary>
		/// Gets the title of the page
		/// </summary>
		public string Title
		{
			get
			{
				return _step.Name;
			}
		}


		/// <summary>
		/// Gets the description of the page
		/// </summary>
		public string Description
		{
			get
			{
				return Resources.ManualScoreTask_Description;
			}
		}


		/// <summary>
		/// Gets the image for the page
		/// </summary>
		public Image Image
		{
			get
			{
                return AssetResources.NoteBook();
			}
		}

		private void UnhookTask()
		{
			if ( _step != null )
			{

				_step.StateChanged -= OnTask_StateChanged;
				_step.Resetting -= OnTask_Resetting;
				_step.ErrorsChanged -= OnTask_ErrorsChanged;
			}
		}

		private void HookTask()
		{
			if ( _step != null )
			{
				_step.StateChanged += OnTask_StateChanged;
				_step.Resetting += OnTask_Resetting;
				_step.ErrorsChanged += OnTask_ErrorsChanged;
			}
		}


		/// <summary>
		/// Gets/Sets the associated step object
		/// </summary>
		public WorkflowTask Step
		{

			get
			{
				return _step;
			}

			set
			{
				// A null value is ignored and the current task stays bound.
				if ( value != null )
				{
					// Detaching from the old task first stops its events from reaching the page
					// once _step points at the new one.
					UnhookTask();
					_step = value as ManualScoreTask;

					user_CoveragePanel.Source = _step;

					GetUI();
					HookTask();

				}
			}
		}

		private void GetUI()
		{
			// Each Text assignment here raises that box's TextChanged handler, so filling the page
			// also writes the values back through the task's setters.
			txtScoreTitle.Text = string.Empty;

			txtScorerName.Text = _step.ScorerName;
			txtScorerComment.Text = _step.ScorerComments;
			txtScoreGroupName.Text = _step.ScoreGroupName;

			checkListControl1.Step = _step;

			// Applies the task's current status to the inputs, so a newly bound task shows the
			// correct locked or editable state.
			OnTask_StateChanged();
		}


		private void OnTask_StateChanged( object sender, EventArgs e )
		{
			OnTask_StateChanged();
		}


		private void OnTask_Resetting( object sender, EventArgs e )
		{
			GetUI();
		}


		private void OnTask_StateChanged()
		{
			// The flag blocks re-entry and also keeps OnTask_DirtyStateChanged from writing the
			// name while inputs are being updated.
			if ( !_noValidation )
			{

				_noValidation = true;

				// Example: a Running task makes the button enabled and the three boxes editable;
				// any other status disables the button and makes the boxes read-only.
				bool enabled = _step.Status == TaskState.Running;

				btnAddScoredKeyword.Enabled = enabled;

				txtScoreGroupName.ReadOnly = !enabled;
				txtScorerComment.ReadOnly = !enabled;
				txtScorerName.ReadOnly = !enabled;

                
                _noValidation = false;
			}
		}


		#endregion

		/// <summary>
		/// Shared guard between OnTask_StateChanged and OnTask_DirtyStateChanged.
		/// </summary>
		bool _noValidation = false;

		private void OnTask_DirtyStateChanged( object sender, EventArgs e )
		{

			if ( !_noValidation )
			{
                // Runs on every keystroke; the task's setter revalidates the name and rebuilds its
                // complete-step text.
                _step.ScorerName = txtScorerName.Text;
			}
		}

		private void OnTask_ValidateRequired( object sender, EventArgs e )
		{

		    // Also wired to txtScoreTitle's TextChanged; both copy the comment box into
		    // ScorerComments.
		    _step.ScorerComments = txtScorerComment.Text;
		}

		private void OnTask_Enter( object sender, EventArgs e )
		{
			_step.ClearErrors();
		}

		private void OnTask_ErrorsChanged( object sender, EventArgs e )
		{
			// Clearing first removes icons left from an earlier error set.
			errorProvider1.Clear();
            Error[] errors = _step.Errors;
			if ( errors.Length > 0 )
			{
				// Only the first error is displayed, even when several exist.
				Error error = errors[ 0 ];

				if ( error.PropertyName == ManualScoreTask.ScoreNameErrorKey )
				{
					errorProvider1.SetError( txtScorerName, error.Description );
				}

				if ( error.PropertyName == ManualScoreTask.CheckListErrorKey )
				{
					foreach( Control control in checkListControl1.Controls )
					{
						// A checklist error is placed on each child control whose Tag equals the
						// error's Tag.
						if ( control.Tag == error.Tag )
						{
							errorProvider1.SetError( control, error.Description );

						}
					}
				}

				if ( error.PropertyName == ManualScoreTask.ScoreTitleErrorKey )
				{
					errorProvider1.SetError( txtScoreGroupName, error.Description );
				}
			}
		}

		private void OnTask_Enter2( object sender, EventArgs e )
		{
			_step.ClearErrors();
		}

		private void OnScoreGroup_Changed( object sender, EventArgs e )
		{
		    _step.ScoreGroupName = txtScoreGroupName.Text;
		}

		private void OnEditScoring( object sender, EventArgs e )
		{

			// Activates the first sheet that is an ISignalSheet; if none is, the active sheet is
			// unchanged.
			foreach( ISheet sheet in _step.Instance.Workspace.Sheets )
			{
				if ( sheet is ISignalSheet )
				{
					_step.Instance.Workspace.ActiveSheet = sheet;
					break;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// components owns errorProvider1, so this also releases it.
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblScorerName = new System.Windows.Forms.Label();
			this.txtScorerName = new System.Windows.Forms.TextBox();
			this.txtScorerComment = new System.Windows.Forms.TextBox();
			this.lblScorerComment = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider( this.components );
			this.txtScoreTitle = new System.Windows.Forms.TextBox();
			this.lblScoreTitle = new System.Windows.Forms.Label();
			this.txtScoreGroupName = new System.Windows.Forms.TextBox();
			this.lblScoreGroupName = new System.Windows.Forms.Label();
			this.btnAddScoredKeyword = new System.Windows.Forms.Button();
			this.checkListControl1 = new BraneRix.Workflow.Tasks.SingleInputSteps.CheckListControl();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.user_CoveragePanel = new BraneRix.Workflow.Tasks.UI.CoverageProgressControl();
			( (System.ComponentModel.ISupportInitialize)( this.errorProvider1 ) ).BeginInit();
			this.checkListControl1.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
			this.SuspendLayout();
			// 
			// lblScorerName
			// 
			this.lblScorerName.AutoSize = true;
			this.lblScorerName.Font = new System.Drawing.Font( "", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblScorerName.Location = new System.Drawing.Point( 23, 17 );
			this.lblScorerName.Name = "lblScorerName";
			this.lblScorerName.Size = new System.Drawing.Size( 80, 16 );
			this.lblScorerName.TabIndex = 1;
			this.lblScorerName.Text = "";
			// 
			// txtScorerName
			// 
			this.txtScorerName.BackColor = System.Drawing.Color.White;
			this.txtScorerName.Location = new System.Drawing.Point( 26, 37 );
			this.txtScorerName.Margin = new System.Windows.Forms.Padding( 3, 4, 3, 4 );
			this.txtScorerName.Name = "txtScorerName";
			this.txtScorerName.Size = new System.Drawing.Size( 407, 23 );
			this.txtScorerName.TabIndex = 0;
			this.txtScorerName.Enter += new System.EventHandler( this.OnTask_Enter );
			this.txtScorerName.TextChanged += new System.EventHandler( this.OnTask_DirtyStateChanged );
			// 
			// txtScorerComment
			// 
			this.txtScorerComment.BackColor = System.Drawing.Color.White;
			this.txtScorerComment.Location = new System.Drawing.Point( 26, 150 );
			this.txtScorerComment.Margin = new System.Windows.Forms.Padding( 3, 4, 3, 4 );
			this.txtScorerComment.Multiline = true;
			this.txtScorerComment.Name = "txtScorerComment";
			this.txtScorerComment.Size = new System.Drawing.Size( 407, 99 );
			this.txtScorerComment.TabIndex = 2;
			this.txtScorerComment.TextChanged += new System.EventHandler( this.OnTask_ValidateRequired );
			// 
			// lblScorerComment
			// 
			this.lblScorerComment.AutoSize = true;
			this.lblScorerComment.Font = new System.Drawing.Font( "", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblScorerComment.Location = new System.Drawing.Point( 23, 130 );
			this.lblScorerComment.Name = "lblScorerComment";
			this.lblScorerComment.Size = new System.Drawing.Size( 80, 16 );
			this.lblScorerComment.TabIndex = 1;
			this.lblScorerComment.Text = "";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// txtScoreTitle
			// 
			this.txtScoreTitle.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.txtScoreTitle.BackColor = System.Drawing.Color.White;
			this.txtScoreTitle.Location = new System.Drawing.Point( 26, 454 );
			this.txtScoreTitle.Margin = new System.Windows.Forms.Padding( 3, 4, 3, 4 );
			this.txtScoreTitle.Multiline = true;
			this.txtScoreTitle.Name = "txtScoreTitle";
			this.txtScoreTitle.ReadOnly = true;
			this.txtScoreTitle.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtScoreTitle.Size = new System.Drawing.Size( 853, 100 );
			this.txtScoreTitle.TabIndex = 50;
			this.txtScoreTitle.TabStop = false;
			this.txtScoreTitle.TextChanged += new System.EventHandler( this.OnTask_ValidateRequired );
			// 
			// lblScoreTitle
			// 
			this.lblScoreTitle.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.lblScoreTitle.AutoSize = true;
			this.lblScoreTitle.Font = new System.Drawing.Font( "", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblScoreTitle.Location = new System.Drawing.Point( 23, 434 );
			this.lblScoreTitle.Name = "lblScoreTitle";
			this.lblScoreTitle.Size = new System.Drawing.Size( 36, 16 );
			this.lblScoreTitle.TabIndex = 1;
			this.lblScoreTitle.Text = "";
			// 
			// txtScoreGroupName
			// 
			this.txtScoreGroupName.BackColor = System.Drawing.Color.White;
			this.txtScoreGroupName.Location = new System.Drawing.Point( 26, 94 );
			this.txtScoreGroupName.Margin = new System.Windows.Forms.Padding( 3, 4, 3, 4 );
			this.txtScoreGroupName.Name = "txtScoreGroupName";
			this.txtScoreGroupName.Size = new System.Drawing.Size( 407, 23 );
			this.txtScoreGroupName.TabIndex = 1;
			this.txtScoreGroupName.Enter += new System.EventHandler( this.OnTask_Enter2 );
			this.txtScoreGroupName.TextChanged += new System.EventHandler( this.OnScoreGroup_Changed );
			// 
			// lblScoreGroupName
			// 
			this.lblScoreGroupName.AutoSize = true;
			this.lblScoreGroupName.Font = new System.Drawing.Font( "", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblScoreGroupName.Location = new System.Drawing.Point( 23, 74 );
			this.lblScoreGroupName.Name = "lblScoreGroupName";
			this.lblScoreGroupName.Size = new System.Drawing.Size( 100, 16 );
			this.lblScoreGroupName.TabIndex = 1;
			this.lblScoreGroupName.Text = "";
			// 
			// btnAddScoredKeyword
			// 
			this.btnAddScoredKeyword.AutoSize = true;
			this.btnAddScoredKeyword.Location = new System.Drawing.Point( 312, 256 );
			this.btnAddScoredKeyword.Name = "btnAddScoredKeyword";
			this.btnAddScoredKeyword.Size = new System.Drawing.Size( 121, 26 );
			this.btnAddScoredKeyword.TabIndex = 3;
			this.btnAddScoredKeyword.Text = "";
			this.btnAddScoredKeyword.UseVisualStyleBackColor = true;
			this.btnAddScoredKeyword.Click += new System.EventHandler( this.OnEditScoring );
			// 
			// checkListControl1
			// 
			this.checkListControl1.AutoSize = true;
			this.checkListControl1.Controls.Add( this.pictureBox1 );
			this.checkListControl1.Location = new System.Drawing.Point( 457, 26 );
			this.checkListControl1.Name = "checkListControl1";
			this.checkListControl1.Size = new System.Drawing.Size( 422, 223 );
			this.checkListControl1.TabIndex = 52;
			this.checkListControl1.TabStop = false;
			this.checkListControl1.Text = "";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = AssetResources.ChecklistImage();
			this.pictureBox1.Location = new System.Drawing.Point( 383, 17 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 33, 27 );
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// user_CoveragePanel
			// 
			this.user_CoveragePanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.user_CoveragePanel.Location = new System.Drawing.Point( 551, 419 );
			this.user_CoveragePanel.Margin = new System.Windows.Forms.Padding( 3, 5, 3, 5 );
			this.user_CoveragePanel.Name = "user_CoveragePanel";
			this.user_CoveragePanel.Size = new System.Drawing.Size( 328, 26 );
			this.user_CoveragePanel.Source = null;
			this.user_CoveragePanel.TabIndex = 53;
			// 
			// ManualScorePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 16F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb( 251, 251, 251 );
			this.Controls.Add( this.user_CoveragePanel );
			this.Controls.Add( this.btnAddScoredKeyword );
			this.Controls.Add( this.checkListControl1 );
			this.Controls.Add( this.txtScoreTitle );
			this.Controls.Add( this.txtScorerComment );
			this.Controls.Add( this.txtScoreGroupName );
			this.Controls.Add( this.txtScorerName );
			this.Controls.Add( this.lblScoreTitle );
			this.Controls.Add( this.lblScorerComment );
			this.Controls.Add( this.lblScoreGroupName );
			this.Controls.Add( this.lblScorerName );
			this.Font = new System.Drawing.Font( "", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.Margin = new System.Windows.Forms.Padding( 6 );
			this.Name = "ManualScorePage";
			this.Size = new System.Drawing.Size( 1148, 571 );
			( (System.ComponentModel.ISupportInitialize)( this.errorProvider1 ) ).EndInit();
			this.checkListControl1.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblScorerName;
		private System.Windows.Forms.TextBox txtScorerName;
		private System.Windows.Forms.TextBox txtScorerComment;
		private System.Windows.Forms.Label lblScorerComment;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox txtScoreTitle;
		private System.Windows.Forms.Label lblScoreTitle;
		private BraneRix.Workflow.Tasks.SingleInputSteps.CheckListControl checkListControl1;
		private System.Windows.Forms.TextBox txtScoreGroupName;
		private System.Windows.Forms.Label lblScoreGroupName;
		private System.Windows.Forms.Button btnAddScoredKeyword;
		private BraneRix.Workflow.Tasks.UI.CoverageProgressControl user_CoveragePanel;
	}
}
