using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Widgets;
using BraneRix.Workflow.Tasks.SingleInputSteps;

namespace BraneRix.Workflow.Tasks
{
	/// <summary>
    /// Provides a workflow task that implements manual scoring of recordings.
	/// </summary>
    [Serializable()]
    public class ManualScoreTask : CheckListStep, ICoverageSource
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ManualScoreTask()
            : base()
        {
            // Manual scoring always includes the checklist's completion item. Its text is later
            // set from the scorer name.
            IncludeCompleteStep = true;
            UserInstructions = AssetResources.ManualScoreInstructions();
        }

        /// <summary>
        /// Clones the task.
        /// </summary>
        /// <param name="other">A reference to the task to clone.</param>
        public ManualScoreTask(ManualScoreTask other)
            : base(other)
        {
            // Fields are copied directly rather than through the setters, so the clone raises no
            // validation and does not change the completion item text.
            this._scorerComments = other.ScorerComments;
            this._scorerName = other.ScorerName;
            this._coveredTimeWhileScoring = other._coveredTimeWhileScoring;
            this._scoreGroupName = other._scoreGroupName;
            this._addScoredKeyword = other._addScoredKeyword;
            IncludeCompleteStep = true;
            // A fresh clone starts clean even though its fields were just assigned.
            ClearDirty();
        }

        /// <summary>
        /// Error keys used to tie task errors to page controls. The page compares against the name
        /// and title keys.
        /// </summary>
        static public string ScoreGroupErrorKey = "scorep1";
        static public string ScoreTitleErrorKey = "scorep2";
        static public string ScoreNameErrorKey = "scorename";

        /// <summary>
        /// Clones the task.
        /// </summary>
        /// <returns></returns>
        public override WorkflowTask Clone()
        {
            return new ManualScoreTask(this);
        }

        /// <summary>
        /// Will clear errors when check list changed.
        /// </summary>
        /// <param name="item"></param>
        public void CheckListItemChanged(CheckListItem item)
        {
            ClearErrors();
        }

		/// <summary>
		/// Performs required post completion actions.
		/// </summary>
		public void StepCompleted()
		{
			// Completion is skipped if the task is already completed. It is also skipped when
			// validation fails, leaving the errors in place for the page to show.
			if ( Status != TaskState.Done && Validate() )
			{
				Completed();
			}
		}


		/// <summary>
		/// Gets/Sets the title of the score.
		/// </summary>
		public string ScoreGroupName
		{
			get
			{
				return _scoreGroupName;
			}


			set
			{
				// Only a real change marks the task dirty and revalidates it, so setting the same
				// value again has no effect.
				if ( _scoreGroupName != value)
				{
					_scoreGroupName = value;
					MarkDirty();
                    ValidateScoreGroupName();
				}
			}
		}
        
        /// <summary>
        /// Adds scored keyword to recording.
        /// </summary>
        public bool AddScoredkeyword
        {
            get
            {
                return _addScoredKeyword;
            }


            set
            {
                if (_addScoredKeyword != value)
                {
                    _addScoredKeyword = value;
                    MarkDirty();
                }
            }
        }

		/// <summary>
		/// Gets/Sets the name of the scorer performing the score.
		/// </summary>
		public string ScorerName
		{
			get
			{
				return _scorerName;
			}


			set
			{
				if ( _scorerName != value)
				{
					_scorerName = value;
					// The completion item text is rebuilt from the resource format on every name
					// change. The name is passed as the {0} argument.
					this.CompleteStepItem.Text =  String.Format( AssetResources.ManualScore_CompleteMessage(), _scorerName);
					ValidateScorerName();
					MarkDirty();
				}
			}
		}


		/// <summary>
		/// Gets/Sets the comments.
		/// </summary>
		public string ScorerComments
		{
			get
			{
				return _scorerComments;
			}

			set
			{
				if ( _scorerComments != null )
				{
					_scorerComments = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Gets the time span that was covered while this task was scoring.
		/// </summary>
		public TimeSpan CoveredTimeSpan
		{
			// While the task is Away, the figure is refreshed from the workspace's live coverage
			// tracker. In other states the last captured value is returned.
			get
			{
                if (Status == TaskState.Running)
                {
                    _coveredTimeWhileScoring = Instance.Workspace.CoveredIntervals.CoveredTime;
                }
				return _coveredTimeWhileScoring;
			}
		}

		/// <summary>
		/// Saves the task state.
		/// </summary>
		/// <param name="writer">Save to this writer.</param>
		public override void Save( XmlWriter writer )
		{
			base.Save( writer );

			// Element names here must match the keys read back in Load. The covered time is stored
			// as ticks, for example 90 seconds is stored as 900000000.
			writer.WriteElementString( "scoredcomments", _scorerComments );
			writer.WriteElementString( "scorename", _scorerName );
            writer.WriteElementString("addscoredkeyword", Convert.ToString(_addScoredKeyword));
			writer.WriteElementString( "scoretitle", _scoreGroupName );
			writer.WriteElementString( "covertime", Convert.ToString( _coveredTimeWhileScoring.Ticks ) );

		}

		/// <summary>
		/// Loads the task state.
		/// </summary>
		/// <param name="node">Load from this node.</param>
		public override void Load( XmlNode node )
		{
			// Errors are caught as one block. If one element is missing, the fields that follow it
			// keep their previous values and the failure is only logged.
			base.Load( node );
			try
			{
				_scorerName = node[ "scorename" ].InnerText;
				_scorerComments = node[ "scoredcomments" ].InnerText;
				_scoreGroupName = node[ "scoretitle" ].InnerText;
                // Convert.ToBoolean accepts the "True" and "False" text written by
                // Convert.ToString in Save.
                _addScoredKeyword = Convert.ToBoolean(node["addscoredkeyword"].InnerText);
                _coveredTimeWhileScoring = new TimeSpan(Convert.ToInt64(node["covertime"].InnerText));
			}
			catch ( Exception exc )
			{
				if ( Instance.Workspace != null )
				{
					Utilities.LogException( exc, Instance.Logger, "Failed to Load ManualScore" );
				}
			}
		}

		protected override void OnReset()
		{
            _scorerComments = string.Empty;
            _scorerName = string.Empty;
            // On reset the group name goes back to the resource default, not to empty, so the
            // title check passes again after a reset.
            _scoreGroupName = Properties.Resources.ManualScoreDefaultTitle;

			base.OnReset();
		}

        /// <summary>
        /// Provides specific implmentation for showing the task.
        /// </summary>
        /// <returns></returns>
        protected override bool OnStarted()
        {
            // Tracking is turned on and the tracked intervals are cleared, so coverage counts only
            // time spent within this run of the task.
            Instance.Workspace.CoveredIntervals.IsTracking = true;
            Instance.Workspace.CoveredIntervals.Reset();

            _coveredTimeWhileScoring = new TimeSpan();

            if (Instance.Workspace.Recording != null)
            {
                Instance.Workspace.Recording.Scorings.Active.QuerySourceChanged += OnPerspectiveChanged;
            }

            // Returning false tells the workflow that no subsequent tasks are started from here.
            return false;
        }

        /// <summary>
        /// Provides specific implmentation for completing the task.
        /// </summary>
        protected override void OnCompleted()
        {
            Instance.Logger.Info("Scored by: " + _scorerName);
            Instance.Logger.Info("Scorer's comment: " + _scorerComments);

            // Captures the final coverage before saving. After completion, CoveredTimeSpan no
            // longer reads the live tracker.
            _coveredTimeWhileScoring = Instance.Workspace.CoveredIntervals.CoveredTime;
            // The active scoring group takes the entered title before the scorings are written
            // out.
            Instance.Workspace.Recording.Scorings.Active.Group.Name = _scoreGroupName;

            // the program's scorings save as its workspace saves them
            (Instance.Workspace.Recording.Scorings as Lorvitor.ScoringEngine.Scorings)?.Save(Instance.Workspace.ScoringWriter);
            Instance.Workspace.Recording.Scorings.Active.QuerySourceChanged += OnPerspectiveChanged;

        }

        /// <summary>
        /// Called when a stop has been requested.
        /// </summary>
        protected override void OnStopped()
        {

        }


        /// <summary>
        /// Called when a continuation is required.
        /// </summary>
        protected override void OnContinue()
        {
        }


        /// <summary>
        /// Logs a change of the scoring perspective.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args including the current perspective.</param>
        private void OnPerspectiveChanged(object sender, Lorvitor.ComponentModel.MarkerQuerySourceChangeEventArgs e)
        {
            Instance.Logger.Info( "Changed Scoring Perspective");
           
        }

		/// <summary>
		/// Validates the task, including recursing into nested tasks.
		/// </summary>
		/// <returns>True if validation passes.</returns>
		public override bool Validate()
		{
			// The task-specific checks run only when the base checklist validation passes.
			// Otherwise only the base errors are reported.
			if ( base.Validate() )
			{
				ValidateScorerName();
                ValidateScoreGroupName();
				ValidateScoreGroup();
			}

			return IsValid;
		}



		/// <summary>
		/// Provides the time of the recording that was covered by  scoring (not including time away).
		/// </summary>
		public TimeSpan RecordingCoverage
		{
			get
			{
				return _coveredTimeWhileScoring;
			}
		}

		private void ValidateScoreGroup()
		{

			// The old error is cleared first, so every validation pass replaces this error instead
			// of adding another copy.
			ClearError( ScoreGroupErrorKey );

			if ( Instance.Workspace != null && Instance.Workspace.Recording.Scorings.Active.Group == null )
			{
				AddError( new Error( ScoreGroupErrorKey, AssetResources.ManualScore_NoRelatedGroup() ) );
			}
		}

		private void ValidateScoreGroupName()
		{
            
			ClearError( ScoreTitleErrorKey );

			// An empty name fails this check. Because of the Length call, the value must not be
			// null here.
			if ( _scoreGroupName.Length == 0 )
			{
				AddError( new Error( ScoreTitleErrorKey, AssetResources.ManualScore_NoRelatedGroup() ) );

                
			}
        }

		private void ValidateScorerName()
		{
			ClearError( ScoreNameErrorKey );

			if ( _scorerName.Length == 0 )
			{
				AddError( new Error( ScoreNameErrorKey, AssetResources.ManualScore_NoScorerName() ) );
			}
		}

		#region ICoverageSource Members

		TimeSpan ICoverageSource.RecordingSpan
		{
			get
			{
				// Before the workspace has loaded, the recording span is zero.
				if ( Instance.Workspace.IsLoaded )
				{
					return Instance.Workspace.Recording.StopTime - Instance.Workspace.Recording.StartTime;
				}
				return new TimeSpan();
			}
		}

		TimeSpan ICoverageSource.CoveredSpan
		{
			get
			{
				return CoveredTimeSpan;
			}
		}

		#endregion

		/// <summary>
		/// Gets the report content for this task
		/// </summary>
		/// <returns>Returns the report content as string</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "Manual Scoring" );
			sb.AppendLine();
			sb.AppendLine();
			sb.AppendLine( "Scored by: " + _scorerName );
			sb.AppendLine( Properties.Resources.ManualScore_ReportScoreGroupName + _scoreGroupName );
            
			if ( !string.IsNullOrEmpty( _scorerComments ) )
			{
				sb.AppendLine( Properties.Resources.ManualScore_ReportRecComment + _scorerComments );
			}
			if ( !string.IsNullOrEmpty( Tags ) )
			{
				sb.AppendLine( Properties.Resources.WorkflowTaskTags + Tags );
			}
			// The report needs a loaded recording, because its length is read directly from the
			// workspace.
			TimeSpan recordingLength = Instance.Workspace.Recording.StopTime - Instance.Workspace.Recording.StartTime;
            sb.AppendLine( Properties.Resources.ManualScore_ReportEntireRec + Utilities.GetCoverageString( recordingLength, RecordingCoverage ) );

			return sb.ToString();
		}

        /// <summary>
        /// Gets the task plugin identifier.
        /// </summary>
        public override string PluginID
        {
            get
            {
                return string.Empty;
            }
        }

        private TimeSpan _coveredTimeWhileScoring;

        private bool _addScoredKeyword = true;

        private string _scorerName = string.Empty;

        private string _scorerComments = string.Empty;

        private string _scoreGroupName = Properties.Resources.ManualScoreDefaultTitle;
    }


}
