using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.RecordingLibrary;
using BraneRix.GDTInterface.Properties;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.GDTInterface
{
    	/// <summary>
    	///   GDT Library group
    	/// </summary>
    	public class GDTLibraryGroup : StudyLibrarySet
    	{
    		private readonly IDataExchange _dataExchange;
    
    		/// <summary>
    		///   Initializes a new instance of the <see cref="GDTLibraryGroup" /> class.
    		/// </summary>
    		/// <param name="dataExchange">The data exchange.</param>
    		public GDTLibraryGroup(IDataExchange dataExchange) : base(GdtLibraryGuid, Strings.GDT_ScheduledForReview)
    		{
    			_dataExchange = dataExchange;
    		}
    
    		public static Guid GdtLibraryGuid
    		{
    			get { return new Guid("95475330-CD66-4368-98D2-4B4CCC429C0A"); }
    		}
    
    		/// <summary>
    		/// Find the recordings of all subjects scheduled for review.
    		/// The list is generated asynchronously, one lookup per subject.
    		/// </summary>
    		///  <param name="indexer">where the lookup is performed</param>
    		/// <param name="searchFilter">Search criteria applied while enumerating the list entries.</param>
    		/// <returns>list of recording entries</returns>
    		public override async Task<IEnumerable<RecordingEntry>> FindEntries(IRecordingIndexer indexer, Lorvitor.ComponentModel.LibrarySetFilter searchFilter)
    		{
                List<RecordingEntry> entries = new List<RecordingEntry>();

                // generate entries from list
                foreach (IScheduledSubject subject in _dataExchange.ReviewSubjects)
                {
                    // get the list of studies of the subject
                    var entriesBySubject = await indexer.FindBySubject(subject.Subject.ID, subject.Subject.FullName);

                    entries.AddRange(entriesBySubject);
                }
                return entries;
            }
                
            	/// <summary>
            	/// Bild dieser Gruppe
            	/// </summary>
            	public override System.Drawing.Image Image
            	{
            		get { return Properties.Resources.dataExchangeGroup; }
            	}
            
            	/// <summary>
            	/// Reported as a system group.
            	/// </summary>
            	public override bool IsSystem
            	{
            		get { return true; }
            	}
            
            	public override void GetContextMenuItems(List<ToolStripItem> items)
            	{
            		items.Add(new ToolStripSeparator());
            
            		var refreshButton = new ToolStripMenuItem(Strings.Refresh);
            		refreshButton.Click += button_Click;
            		items.Add(refreshButton);
            	}
            
            
            	/// <summary>
            	/// Only re-reads input; the list itself is rebuilt by the library when it next
            	/// queries the group.
            	/// </summary>
            	void button_Click(object sender, EventArgs e)
            	{
            		if (_dataExchange != null)
            		{
            			_dataExchange.InitializeInput();
            		}
            	}
            
            	public override string Category
            	{
            		get { return Strings.DataExchange; }
            	}
            
            	/// <summary>
            	/// Fixed priority that places this group in the category tree relative to other
            	/// groups.
            	/// </summary>
            	public override int CategoryTreePriority
            	{
            		get { return 1000; }
            	}
            
            	public override string EmptyGroupLabel
            	{
            		get
            		{
            			return Strings.NoDataExchangeRecordings;
            		}
            	}
            }
            }
