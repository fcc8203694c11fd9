/*
 * Presents tasks from a cloud service as a library group in the recording browser. Connection
 * settings live in a property bag, which is edited through a settings dialog and stored as XML in
 * a database record. CreateClient builds a Client from those settings when a listing is needed.
 * FindEntries turns the task list into rows with a fixed column set. Activating a row claims the
 * task, downloads it if its files are not local, and opens it. OpenStudy keeps the task and
 * workspace in fields until the workspace's Closing event offers an upload and then clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using Lorvitor.CloudConnector.Drarovel.Model;
using Lorvitor.CloudConnector.Drarovel.Resources;

namespace Lorvitor.CloudConnector.Drarovel
{
    /// <summary>
    /// Library group for the cloud task service; it also serves as its own database record and can
    /// be cloned.
    /// </summary>
    public class DrarovelRecordingGroup : BaseLibrarySet, ICloneable, IDbSerializable
    {
        /// <summary>
        /// Owner window for the download and settings dialogs; set by SetupUI and null before that,
        /// in which case propertiesButton_Click shows nothing because ShowProperties returns false
        /// for a null window.
        /// </summary>
        private Control _listControl;
        private Guid _guid;

        public event EventHandler<SynchronousUICallbackEventArgs> UICallback;

        /// <summary>
        /// Built lazily by CreateClient and dropped whenever settings change; it stays null if
        /// construction threw, and most operations then return early.
        /// </summary>
        public IDrarovelClient Client { get; set; }

        /// <summary>
        /// Assigned by SetupUI and by OpenStudy, and cleared when an opened study's workspace
        /// closes; FindEntries lists nothing while it is null.
        /// </summary>
        public IWorkspace Workspace { get; set; }

        /// <summary>
        /// Columns this group created, so SetupColumns can tell them apart from other columns and
        /// TearDownColumns can remove exactly these instances.
        /// </summary>
        private List<XColumnHeader> _usedColumnsList = new List<XColumnHeader>();
        /// <summary>
        /// Holds the Drarovel.User, Drarovel.DownloadLocation, Drarovel.ServerURL and
        /// Drarovel.Token settings; GetData and SetData move it to and from the Data field of the
        /// record.
        /// </summary>
        private PropertyBag _properties = new PropertyBag();
        /// <summary>
        /// Task opened by OpenStudy, kept so workspace_Closing can hand it to the upload dialog.
        /// </summary>
        private StudyTask _studyTask;


        /// <summary>
        /// The label is always the service name from resources; ReadFrom can replace both the ID
        /// and the label later.
        /// </summary>
        public DrarovelRecordingGroup(Guid guid)
        {
            ID = guid;
            Label = Strings.DRAROVELServices;
        }

        /// <summary>
        /// Groups built this way share Guid.Empty until ReadFrom assigns their stored ID.
        /// </summary>
        public DrarovelRecordingGroup()
            : this(Guid.Empty)
        {
        }


        public override bool AllowsFolderDrop
        {
            get { return false; }
        }



        public override bool CustomEntryContextMenu
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Adds ten columns with display indexes 0 through 9 in call order. Their keys match the
        /// cell keys written by GetRecordingEntries, so every column finds its value.
        /// </summary>
        private void CreateColumns(List<XColumnHeader> columns)
        {
            int displayIndex = 0;

            CreateColumn(Strings.PatientID, "Drarovel.PatientID", 140, displayIndex++, true, columns);
            CreateColumn(Strings.LastName, "Drarovel.LastName", 140, displayIndex++, true, columns);
            CreateColumn(Strings.FirstName, "Drarovel.FirstName", 140, displayIndex++, true, columns);

            CreateColumn(Strings.RecordingLocation, "Drarovel.Location", 140, displayIndex++, true, columns);
            CreateColumn(Strings.Task, "Drarovel.Task", 140, displayIndex++, true, columns);
            CreateColumn(Strings.Reference, "Drarovel.Reference", 140, displayIndex++, true, columns);
            CreateColumn(Strings.Created, "Drarovel.Created", 140, displayIndex++, true, columns);
            CreateColumn(Strings.Priority, "Drarovel.Priority", 140, displayIndex++, true, columns);
            CreateColumn(Strings.TenantName, "Drarovel.TenantName", 140, displayIndex++, true, columns);
            CreateColumn(Strings.TaskID, "Drarovel.TaskID", 140, displayIndex++, true, columns);
        }

        /// <summary>
        /// The key is used as both the column name and its query name. Each column goes into the
        /// caller's list and into _usedColumnsList.
        /// </summary>
        private void CreateColumn(string label, string name, int width, int displayIndex, bool defaultVisible, List<XColumnHeader> columns)
        {
            XColumnHeader column = new XColumnHeader
            {
                Text = label,
                Name = name,
                QueryColumnName = name,
                DefaultWidth = width,
                DisplayIndex = displayIndex,
                DefaultVisible = defaultVisible,
                TextAlign = HorizontalAlignment.Left
            };
            columns.Add(column);
            _usedColumnsList.Add(column);
        }

        /// <summary>
        /// Creates the client if needed, fetches the task list, and converts it to entries. When a
        /// sort column is set, it orders the entries by the raw cell under that key.
        /// </summary>
        public override IEnumerable<RecordingEntry> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter, LibrarySetFilter subFilter)
        {
            CreateClient();

            List<RecordingEntry> entryList = new List<RecordingEntry>();



            // With no workspace, no client or no authentication, the result is empty and no
            // request is sent.
            if (Workspace == null || Client == null || !Client.IsAuthenticated)
            {
                return entryList.ToArray();
            }

            if (Client != null)
            {
                try
                {
                    StudyTaskListItem[] tasks = Client.ListScoreAndInterpretationTasks();
                    // Set before conversion, so a request that succeeds with zero tasks shows the
                    // no-tasks label rather than an error.
                    EmptyGroupLabel = Strings.DRAROVELNoTasksAvailable;

                    entryList = GetRecordingEntries(tasks);

                    if (!string.IsNullOrEmpty(searchFilter.OrderByColumn))
                    {
                        if (searchFilter.Ascending)
                        {
                            // Sorting goes by the raw cell value under the chosen column key. For
                            // example, "Drarovel.Created" sorts by whatever type task.Created holds.
                            entryList = entryList.OrderBy(a => a[searchFilter.OrderByColumn]).ToList();
                        }
                        else
                        {
                            entryList = entryList.OrderByDescending(a => a[searchFilter.OrderByColumn]).ToList();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The label gets the error prefix plus the exception message, and the rethrow
                    // passes the failure on to the caller.
                    EmptyGroupLabel = Strings.DRAROVELErrorConnecting + ex.Message;
                    throw;
                }
            }

            return entryList.ToArray();
        }

        /// <summary>
        /// Maps each task to one entry, keeping order. Cells are keyed by the column names from
        /// CreateColumns, and the full task is kept in Tag.
        /// </summary>
        public static List<RecordingEntry> GetRecordingEntries(StudyTaskListItem[] tasks)
        {
            List<RecordingEntry> entryList = new List<RecordingEntry>();

            foreach (var task in tasks)
            {
                // SubjectID comes from the patient Id, not from the MR number that SetSubject
                // later writes into the opened recording.
                RecordingEntry entry = new RecordingEntry
                {
                    SubjectID = task.Patient.Id.ToString(),
                    Subject = task.Patient.FullName
                };

                entry["Drarovel.PatientID"] = task.Patient.Id.ToString();
                entry["Drarovel.LastName"] = task.Patient.LastName;
                entry["Drarovel.FirstName"] = task.Patient.FirstName;
                entry["Drarovel.Reference"] = task.Patient.Reference;
                entry["Drarovel.Created"] = task.Created;
                entry["Drarovel.Priority"] = task.Priority;
                entry["Drarovel.TenantName"] = task.Patient.TenantName;
                entry["Drarovel.Task"] = task.TypeLabel;
                // Holds task.Id with its own type; ActivateEntry reads it back with "as string",
                // which gives null for any other type.
                entry["Drarovel.TaskID"] = task.Id;
                
                // Determin if this task is claimed by anyone, if so, note that in the location column
                var claimStatus = string.IsNullOrEmpty(task.AssignedTo) ? "" : Strings.Claimed;
                // The location column is the only marker of claim state. ActivateEntry and
                // releaseButton_Click both compare it against Strings.Claimed.
                entry["Drarovel.Location"] = claimStatus;

                entry.Tag = task;
                entryList.Add(entry);
            }
            return entryList;

        }

        /// <summary>;
        /// Activates the selected entry
        /// </summary>
        public override void ActivateEntry(IWorkspace workspace, ref RecordingEntry entry)
        {
            if (Client == null)
            {
                return;
            }

            // A missing or empty task ID ends activation without any server call.
            if (entry.ContainsKey("Drarovel.TaskID"))
            {
                var id = entry["Drarovel.TaskID"] as string;

                if (!string.IsNullOrEmpty(id))
                {
                    Client.GetDocumentIdFrom(id);
                    StudyTask studyTask = Client.GetStudyInfo(id);

                    // Both sides are trimmed and compared ignoring case, so a cell of " CLAIMED "
                    // matches a resource text of "Claimed".
                    var claimed = Strings.Claimed.Trim();
                    if (!claimed.Equals(entry["Drarovel.Location"].ToString().Trim(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Claim is called only for tasks not already shown as claimed in the list.
                        Client.Claim(studyTask);
                    }

                    // Local files are opened at once; otherwise the download dialog runs first and
                    // opening depends on its result.
                    if (studyTask.Location.IsFullyLocal)
                    {
                        OpenStudy(workspace, studyTask);
                    }
                    else
                    {
                        DownloadAndOpenStudy(workspace, studyTask);
                    }
                }
            }
        }

        /// <summary>
        /// Scans the task's destination folder and opens the first recording found. Before that, it
        /// hooks the workspace Closing event so the upload can be offered.
        /// </summary>
        private void OpenStudy(IWorkspace workspace, StudyTask studyTask)
        {
            IScanResult[] results = workspace.Application.Scan(studyTask.Location.DestinationFolder);

            // An empty scan opens nothing, attaches no Closing handler and leaves _studyTask
            // unchanged.
            if (results.Length > 0)
            {
                // Get notified when the user has made their scoring/interpretation decision so we can upload the results
                Workspace = workspace;
                // The passed workspace replaces the stored one, because workspace_Closing
                // unsubscribes from and uses the stored reference.
                Workspace.Closing += new EventHandler<WorkspaceArgs>(workspace_Closing);

                _studyTask = studyTask;

                SetSubject(studyTask, results[0]);

                // Every scanned result is stamped with the configured user name, or an empty
                // string if none is stored, not just the result that gets opened.
                results.ToList().ForEach(a => { a.ScoringOwner = this.SetProperties.GetString("Drarovel.User", string.Empty); });

                workspace.Open(results[0]);
            }
        }

        private void SetSubject(StudyTask studyTask, IScanResult result)
        {
            // A second list request, used only to look up this task's gender.
            StudyTaskListItem[] tasks = this.Client.ListScoreAndInterpretationTasks();
            var task = tasks.FirstOrDefault(a => a.Id == studyTask.Id);

            // If the task is no longer in the list, gender is left as the scan set it, but names
            // and ID below are still written.
            if (task != null)
            {
                // Matching is case-insensitive, so "M" and "m" both mean male; any value other
                // than m or f becomes Unknown.
                if (task.Patient.Gender.ToLower() == "m")
                {
                    result.Info.SubjectInfo.Gender = GenderType.Male;
                }
                else if (task.Patient.Gender.ToLower() == "f")
                {
                    result.Info.SubjectInfo.Gender = GenderType.Female;
                }
                else
                {
                    result.Info.SubjectInfo.Gender = GenderType.Unknown;
                }
            }

            result.Info.SubjectInfo.FirstName = studyTask.Patient.FirstName;
            result.Info.SubjectInfo.LastName = studyTask.Patient.LastName;
            // The subject ID is the patient MR number from the study info.
            result.Info.SubjectInfo.ID = studyTask.Patient.MR;
        }

        #region At the moment, upload work after scoring/interpretation takes place, could possibly be refactored to be more open when we have a need
        /// <summary>
        /// Runs once per opened study. It shows the upload dialog and deletes local files only when
        /// that dialog returns Yes.
        /// </summary>
        private void workspace_Closing(object sender, WorkspaceArgs e)
        {
            try
            {
                if (Workspace != null)
                {
                    // Unsubscribing first keeps a later close of the same workspace from showing
                    // the dialog again.
                    Workspace.Closing -= new EventHandler<WorkspaceArgs>(workspace_Closing);

                    // The owner window may be null if the workspace offers no IWin32Window
                    // service.
                    var window = Workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                    using (DrarovelUploadDialog uploadDialog = new DrarovelUploadDialog(_studyTask, this.Client))
                    {
                        if (uploadDialog.ShowDialog(window) == DialogResult.Yes)
                        {
                            _studyTask.Location.DeleteLocalFiles();
                        }
                    }
                }
            }
            finally
            {
                // Cleared in finally, so even a failed upload drops the task. FindEntries then
                // returns nothing until SetupUI supplies a workspace again.
                _studyTask = null;
                Workspace = null;
            }
        }
        #endregion

        private void DownloadAndOpenStudy(IWorkspace workspace, StudyTask studyTask)
        {
            // A null task returns before any dialog is shown.
            if (studyTask == null)
            {
                return;
            }

            using (DrarovelDownloadDialog downloadDialog = new DrarovelDownloadDialog(studyTask, this.Client))
            {
                // Only an OK result opens the study; cancelling or failing leaves the downloaded
                // state as the dialog left it.
                if (downloadDialog.ShowDialog(_listControl) == DialogResult.OK)
                {
                    OpenStudy(workspace, studyTask);
                }
            }
        }


        /// <summary>
        /// Always reports zero deleted and changes nothing.
        /// </summary>
        public override int DeleteEntries(IWorkspace workspace, IEnumerable<RecordingEntry> entries)
        {
            return 0;
        }

        public override Image Image
        {
            get
            {
                return Lorvitor.CloudConnector.Drarovel.Resources.Resource.cloudNetwork;
            }
        }

        public override bool IsSystem
        {
            get { return false; }
        }

        public override bool CanEditFolder
        {
            get { return true; }
        }

        /// <summary>
        /// Always None, whatever locations are passed.
        /// </summary>
        public AddItemsEffect AcceptItemsFromLoction(string[] locations)
        {
            return AddItemsEffect.None;
        }

        public AddItemsEffect AcceptsItems(IEnumerable<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
            return AddItemsEffect.None;
        }

        public override void MoveRecordings(IWorkspace workspace, List<RecordingEntry> entries, BaseLibrarySet fromSet)
        {
        }

        /// <summary>
        /// Adds a separator, then Refresh and Properties items, to the group's context menu.
        /// </summary>
        public override void GetContextMenuItems(List<ToolStripItem> items)
        {
            items.Add(new ToolStripSeparator());

            var refreshButton = new ToolStripMenuItem(Strings.Refresh);
            refreshButton.Click += new EventHandler(refreshButton_Click);
            items.Add(refreshButton);

            var settingsButton = new ToolStripMenuItem(Strings.PropertiesDot);
            settingsButton.Click += new EventHandler(propertiesButton_Click);
            items.Add(settingsButton);
        }

        /// <summary>
        /// Adds one entry-level item whose handler is releaseButton_Click.
        /// </summary>
        public override void GetEntryContextMenuItems(List<ToolStripItem> items)
        {
            var releaseButton = new ToolStripMenuItem(Strings.ReleaseClaim);
            releaseButton.Click += new EventHandler(releaseButton_Click);
            items.Add(releaseButton);
        }

        /// <summary>
        /// For each selected entry marked as claimed, fetches its study info by task ID and calls
        /// Client.Claim. Refresh runs after each matching entry, not once at the end.
        /// </summary>
        private void releaseButton_Click(object sender, EventArgs e)
        {
            string claimedString = Strings.Claimed.Trim();
            foreach(var entry in this.SelectedEntries)
            {
                if (claimedString.Equals(entry["Drarovel.Location"].ToString().Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    var taskId = (string)entry["Drarovel.TaskID"];
                    var studyTask = Client.GetStudyInfo(taskId);
                    Client.Claim(studyTask);

                    this.Refresh();
                }
            }
        }
        private void propertiesButton_Click(object sender, EventArgs e)
        {
            // Only a confirmed dialog rebuilds the client; cancelling keeps the current one.
            if (ShowProperties(_listControl, this))
            {
                if (Client != null)
                {
                    // Detach before dropping the client so the old instance can no longer raise
                    // login prompts through this group.
                    Client.LoginRequired -= new EventHandler<LoginRequiredEventArgs>(OnLoginRequired);
                    Client = null;
                }
                CreateClient();
                // Must follow CreateClient, because StoreCurrentState copies the new client's
                // token into the settings and persists the group.
                StoreCurrentState();
                this.Refresh();
            }
        }

        /// <summary>
        /// Shows the settings dialog filled from stored settings and writes the results back on OK.
        /// Returns true only when a window was given and the user confirmed.
        /// </summary>
        internal static bool ShowProperties(IWin32Window window, DrarovelRecordingGroup drarovelSet)
        {
            if (window != null)
            {
                // set initial values
                string userName = drarovelSet.SetProperties.GetString("Drarovel.User", string.Empty);
                string downloadLocation = drarovelSet.SetProperties.GetString("Drarovel.DownloadLocation", DrarovelConstants.DefaultDrarovelDownloadLocation);
                // The server URL falls back to a fixed default when none is stored.
                string serverURL = drarovelSet.SetProperties.GetString("Drarovel.ServerURL", "https://portal.example");

                // The password field always starts empty; the password itself is never written to
                // the property bag.
                using (DrarovelSettingsDialog settings = new DrarovelSettingsDialog() 
                { 
                    User = userName, 
                    DownloadLocation = downloadLocation, 
                    Password = string.Empty,
                    ServerURL = serverURL
                })
                {
                    if (settings.ShowDialog(window) == DialogResult.OK)
                    {
                        // A missing download folder triggers a Yes/No prompt before the settings
                        // are saved.
                        if (!System.IO.Directory.Exists(settings.DownloadLocation))
                        {
                            // ask if we should create a new directory.
                            if (MessageBox.Show(window, Strings.DRAROVELDownloadLocationDoesNotExist, Strings.DownloadLocation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(settings.DownloadLocation);
                                }
                                catch
                                {
                                    // A failed folder creation only shows a message; the settings
                                    // are still stored and true is returned.
                                    MessageBox.Show(window, Strings.DRAROVELFailedToCreateDownloadLoccation);
                                }
                            }
                        }

                        drarovelSet.SetProperties["Drarovel.User"] = settings.User;
                        drarovelSet.SetProperties["Drarovel.DownloadLocation"] = settings.DownloadLocation;
                        drarovelSet.SetProperties["Drarovel.ServerURL"] = settings.ServerURL;
                        // The token comes from the dialog and is stored next to the user name for
                        // CreateClient to reuse.
                        drarovelSet.SetProperties["Drarovel.Token"] = settings.Token;
                        return true;
                    }
                }
            }
            return false;
        }
        private void refreshButton_Click(object sender, EventArgs e)
        {
            this.Refresh();
        }

        public override string Category
        {
            get { return Strings.Services; }
        }

        public override int CategoryTreePriority
        {
            get { return 1; }
        }


        #region ICloneable Members

        /// <summary>
        /// The clone has a new ID and the default label; no settings or client are copied.
        /// </summary>
        public object Clone()
        {
            DrarovelRecordingGroup clone =
                new DrarovelRecordingGroup(Guid.NewGuid());

            return clone;
        }

        #endregion


        /// <summary>
        /// Stores the list control as dialog owner and the workspace that FindEntries and login
        /// prompts need.
        /// </summary>
        public override void SetupUI(IWorkspace workspace, Control control)
        {
            _listControl = control;
            Workspace = workspace;
        }

        /// <summary>
        /// Does nothing while a client exists; callers that want new settings applied must set
        /// Client to null first.
        /// </summary>
        internal void CreateClient()
        {
            if (Client == null)
            {
                try
                {
                    // Reads the same bag that SetProperties exposes, so values saved by
                    // ShowProperties are used here.
                    ClientInfo clientInfo = new ClientInfo
                    {
                        ServerUrl = _properties.GetString("Drarovel.ServerURL", string.Empty),
                        LocalDir = _properties.GetString("Drarovel.DownloadLocation", DrarovelConstants.DefaultDrarovelDownloadLocation),
                        AuthenticationToken = _properties.GetString("Drarovel.Token", string.Empty)
                    };

                    Client = new Client(clientInfo);
                    Client.LoginRequired += new EventHandler<LoginRequiredEventArgs>(OnLoginRequired);
                }
                catch (System.Net.WebException)
                {
                    // A WebException also sets the group's empty label, while other exceptions are
                    // only written to the console; either way Client stays null.
                    EmptyGroupLabel = Strings.DRAROVELUnableToCommunicateWithServer;
                    Console.WriteLine("Web exception connecting to server");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format("Exception creating client Message : {0} : StackTrace : {1}", ex.Message, ex.StackTrace));
                }
            }
        }

        /// <summary>
        /// With no workspace or no dispatcher service, login is cancelled without a prompt;
        /// otherwise PerformLogin runs through the dispatcher.
        /// </summary>
        private void OnLoginRequired(object sender, LoginRequiredEventArgs e)
        {
            if (Workspace == null)
            {
                e.Cancel = true;
            }
            else
            {
                IDispatcher dispatcher = Workspace.GetService(typeof(IDispatcher)) as IDispatcher;
                if (dispatcher == null)
                {
                    e.Cancel = true;
                }
                else
                {
                    // The same args object is passed so that the user name, password or cancel set
                    // by PerformLogin reach the client.
                    dispatcher.Invoke(new Action<LoginRequiredEventArgs>(PerformLogin), new object[] { e });
                }
            }
        }

        /// <summary>
        /// Fills in the stored user name, then asks for the password; any result other than OK
        /// cancels the login.
        /// </summary>
        private void PerformLogin(LoginRequiredEventArgs e)
        {
            IWin32Window window = Workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            string userName = SetProperties.GetString("Drarovel.User", string.Empty);
            e.UserName = userName;

            using (DrarovelLoginRequiredDialog dlg = new DrarovelLoginRequiredDialog(base.Label))
            {
                if (dlg.ShowDialog(window) != DialogResult.OK)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Password = dlg.Password;
                }
            }
        }

        /// <summary>
        /// Disposes only the first child control tagged with this group. The loop stops at once, so
        /// Controls is not enumerated further after that child is disposed.
        /// </summary>
        public override void TearDownUI(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child.Tag == this)
                {
                    child.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// Saves the client's current token and, when a workspace exists, writes the group back
        /// through the recording indexer; with no client it does nothing.
        /// </summary>
        private void StoreCurrentState()
        {
            if (Client != null)
            {
                SetProperties["Drarovel.Token"] = Client.Info.AuthenticationToken;

                if (Workspace != null)
                {
                    Workspace.Application.RecordingIndexer.UpdateGroup(this);
                }
            }
        }

        #region IDbSerializable Members

        /// <summary>
        /// One record per group in the cloudlocation table: its ID, its label and its settings as
        /// XML text.
        /// </summary>
        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("db", "cloudlocation");

            schema.AddField("Guid", FieldType.String, true);
            schema.AddField("Name", FieldType.String);
            schema.AddField("Data", FieldType.String);
            return schema;
        }

        public virtual void WriteTo(Record record)
        {
            // ID, label and settings XML together are all the state needed to rebuild the group
            // with ReadFrom.
            record["Guid"] = ID.ToString();
            record["Name"] = Label;

            record["Data"] = GetData();
        }

        public virtual void ReadFrom(Record record)
        {
            ID = new Guid(record["Guid"].ToString());
            Label = record["Name"].ToString();
            // A record without a Data column leaves the property bag as it was.
            if (record.ContainsColumn("Data"))
            {
                SetData((string)record["Data"]);
            }
        }

        private void SetData(string data)
        {
            // An empty or null string is skipped rather than parsed.
            if (!string.IsNullOrEmpty(data))
            {
                _properties.ReadXml(data);
            }
        }

        private string GetData()
        {
            return _properties.ToXml();
        }

        #endregion

        /// <summary>
        /// Builds a new one-item list on each read, holding only the properties command.
        /// </summary>
        public override IEnumerable<LibrarySetCommand> Commands
        {
            get
            {
                var commands = new List<LibrarySetCommand>();
                commands.Add(new ShowPropertiesCommand(this));

                return commands.ToArray();
            }
        }

        public override void SetupColumns(List<XColumnHeader> columns)
        {
            // CreateColumns adds this group's columns first; every other column in the list is
            // then marked hidden by default but can still be shown.
            CreateColumns(columns);
            // hide data columns that we aren't visible by default, this allows users to add them for their own view
            // if they want to
            foreach (XColumnHeader column in columns.Where(column => !_usedColumnsList.Contains(column)))
            {
                column.VisibleHint = false;
            }
        }

        #region methods from BaseLibrarySet

        /// <summary>
        /// Removes this group's column instances by reference, leaving any other columns in place.
        /// </summary>
        public override void TearDownColumns(List<XColumnHeader> columns)
        {
            foreach (XColumnHeader column in _usedColumnsList)
            {
                columns.Remove(column);
            }
        }

        public override void DeleteGroup(IRecordingIndexer indexer)
        {
        }

        public override void Close()
        {
        }

        public override void RecordingLoaded(RecordingEntry entry)
        {
        }

        public override bool ContainsEntry(IRecordingIndexer indexer, RecordingEntry entry)
        {
            return false;
        }

        public override long ItemsInGroup(IRecordingIndexer indexer)
        {
            return 0;
        }

        public override void ExecuteCommand(string command)
        {

        }

        /// <summary>
        /// Always returns the same resource text; assigned values are ignored.
        /// </summary>
        public override string NoItemsFoundLabel
        {
            get
            {
                return Strings.NoMatchingRecordings;
            }
            set
            {

            }
        }


        public override string EmptyGroupLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null rather than an empty array.
        /// </summary>
        public override RecordingEntry[] FindEntriesWithRecordingName(string name, IRecordingIndexer indexer)
        {
            return null;
        }

        /// <summary>
        /// Exposes the same bag that GetData serializes and CreateClient reads.
        /// </summary>
        internal PropertyBag SetProperties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Accepts only groups of this type, and only once the user confirms the settings dialog
        /// for the new group.
        /// </summary>
        public override bool OnAddingGroup(IWorkspace workspace, BaseLibrarySet set)
        {
            if (!(set is DrarovelRecordingGroup))
            {
                return false;
            }
            var window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            var group = set as DrarovelRecordingGroup;
            return (ShowProperties(window, group));
        }

        public override bool SearchEnabled
        {
            get { return false; }
        }

        #endregion
    }
}
