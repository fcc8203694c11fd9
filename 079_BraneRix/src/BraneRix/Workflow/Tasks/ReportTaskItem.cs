#region Using directives

using System;
using BraneRix.ComponentModel.Reporting;

#endregion

namespace BraneRix.Workflow.Tasks
{
	/// <summary>
	/// Provides a class for single report item.
	/// </summary>
	public class ReportTaskItem
	{
        #region Constructor

        /// <summary>
        /// Clones a task item
        /// </summary>
        /// <param name="other"></param>
        public ReportTaskItem( ReportTaskItem other )
		{
            // A new item starts with the None status and is stamped with the current local time.
            _reportID = other.ReportID;
            _status = other.Status;
			_timeStamp = other.TimeStamp;
			_label = other.Label;
            _destinationFilename = other.FileName;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportID"></param>
        /// <param name="label"></param>
        public ReportTaskItem(string reportID, string label)
        {
            // Raised only when the status value actually changes, so setting the same flags again
            // does not notify anyone.
            _label = label;
            _reportID = reportID;
            _status = ReportStatus.None;
            _timeStamp = DateTime.Now;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportID"></param>
        /// <param name="label"></param>
        /// <param name="reportStatus"></param>
        /// <param name="timeStamp"></param>
        public ReportTaskItem(string reportID, string label, ReportStatus reportStatus, DateTime timeStamp)
        {
            _reportID = reportID;
            _status = reportStatus;
            _timeStamp = timeStamp;
            _label = label;
        }
        #endregion

        /// <summary>
        /// ReportStatus is treated as a set of flags. For example, Generated together with Printed
        /// is one value.
        /// </summary>
        public event EventHandler StatusChanged;

		
		/// <summary>
		/// Gets/Sets the Report ID for this report item.
		/// </summary>
		public string ReportID
		{
			get
			{
				return _reportID;
			}

			set
			{
				_reportID = value;
			}
		}


        /// <summary>
        /// Gets or sets the report sheet for the sheet.
        /// </summary>
        public BraneRix.ComponentModel.IPrintableSheet ReportSheet
        {
            get
            {
                return _reportSheet;
            }
            set
            {
                _reportSheet = value;
            }
        }

		/// <summary>
		/// Gets/Sets the label for the sheet
		/// </summary>
		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
			}
		}

        /// <summary>
        /// Gets or sets the filename that used to export this report to.
        /// </summary>
        public string FileName
        {
            get
            {
                return _destinationFilename;
            }
            set
            {
                _destinationFilename= value;
            }
        }

        // Defines what the status of the report.
		public ReportStatus Status
		{
			get
			{
				return _status;
			}
			set
			{
			    // Stays empty until the Generated flag is set, even if the item was exported or
			    // printed.
			    if (_status != value)
			    {
			        _status = value;
			        if ( StatusChanged != null )
			        {
			            StatusChanged( this, EventArgs.Empty );
			        }
			    }
			}
		}


        /// <summary>
        /// Defines the time this report item is generated, exported, or printed.
        /// </summary>
		public DateTime TimeStamp
		{
			get
			{
				return _timeStamp;
			}
			set
			{
				_timeStamp = value;
			}
		}


		/// <summary>
		/// Gets a formatted time stamp of the report item.
        /// DateTime.Short.ToString + " - " + DatTime.Short.ToString
		/// </summary>
		public string TimeStampLabel
		{
			get
			{
				// The labels build up in a fixed order: Generated, then Exported, then Printed,
				// separated by commas. For example, Generated with Printed gives "Generated,
				// Printed".
				if ( ( _status & ReportStatus.Generated ) != ReportStatus.Generated )
				{
					return string.Empty;
				}

				return _timeStamp.ToShortDateString() + " - " + _timeStamp.ToShortTimeString();
			}
		}

		public string StatusLabel
		{
			get
			{
				string label = string.Empty;

				if ( ( _status & ReportStatus.None ) == ReportStatus.None )
				{
					label = "Pending";
				}

				// Generated overwrites any earlier "Pending" text instead of being appended to it.
				if ( ( _status & ReportStatus.Generated ) == ReportStatus.Generated )
				{
					label = "Generated";
				}

                if ((_status & ReportStatus.Exported) == ReportStatus.Exported)
                {
                    if (label.Length > 0)
                    {
                        label += ", ";
                    }

                    label += "Exported";
                }

				if ( ( _status & ReportStatus.Printed ) == ReportStatus.Printed )
				{
					if ( label.Length > 0 )
					{
						label += ", ";
					}

					label += "Printed";
				}

				return label;
			}
		}
		#region Clone

		/// <summary>
		/// Clones a task item
		/// </summary>
		/// <returns></returns>
		public ReportTaskItem Clone()
		{
			return new ReportTaskItem( this );
		}
		#endregion

        /// <summary>
        ///  Defines a filename to use when the report has been exported. 
        /// </summary>
        private string _destinationFilename;

        /// <summary>
        /// A reference to the actual report sheet object.
        /// </summary>
        private BraneRix.ComponentModel.IPrintableSheet _reportSheet;

        /// <summary>
        /// Defines the report ID that is related to this report item.
        /// </summary>
        private string _reportID;


        /// <summary>
        /// Defines the status of this report item
        /// </summary>
        private ReportStatus _status;

        /// <summary>
        /// Defines a label for the report item.
        /// </summary>
        private string _label;

        /// <summary>
        /// Defines the timestamp of this item
        /// </summary>
        private DateTime _timeStamp;
	}
}
