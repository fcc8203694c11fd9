using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.RecordingLibrary;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// A base class for all types of library sets
    /// </summary>
    public abstract class BaseLibrarySet
    {
        #region Delegates

        /// <summary>
        /// Lets the host supply the entries currently selected in the library view, so a set can
        /// reach them from its own UI.
        /// </summary>
        public Func<List<RecordingEntry>> GetSelectedEntriesDelegate { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// The event origin of this set
        /// </summary>
        public Guid ID { get; protected set; }

        /// <summary>
        /// The label of this specific BaseLibrarySet instance
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Indicates whether the BaseLibrarySet is a global library set.
        /// </summary>
        public bool IsGlobal { get; set; }

        /// <summary>
        /// Indicates whether the folder can be edited or deleted
        /// </summary>
        public virtual bool CanEditFolder
        {
            // System sets cannot be edited; an override of IsSystem changes this default as well.
            get { return !IsSystem; }
        }

        /// <summary>
        /// Indicates whether the contents of this library can be deleted
        /// </summary>
        public virtual bool CanDeleteContent
        {
            get { return !IsSystem; }
        }

        /// <summary>
        /// Indicates whether a folder can be dragged into the group to become its child
        /// </summary>
        public virtual bool AllowsFolderDrop
        {
            get { return true; }
        }

        /// <summary>
        /// Indicates whether the library is create by the system.
        /// </summary>
        public virtual bool IsSystem
        {
            get { return false; }
        }

        /// <summary>
        /// Tool tip to show this set
        /// </summary>
        public virtual string Tooltip
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Image to use in tree view to represent this group in the library view
        /// </summary>
        public virtual Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// Locked groups can't be deleted nor moved by the user. They are locked usually if the user has
        /// no privilages to modify them
        /// </summary>
        public virtual bool LockedGroup
        {
            // The setter does nothing in the base class, so a set that needs locking must override
            // both accessors.
            get { return false; }
            set { }
        }

        /// <summary>
        /// Invoked when the library is being created. A library might request for some properties before the
        /// library group is being added, at which you will be able to return false.
        /// </summary>
        /// <returns>True to allow library to be added, false to abort</returns>
        public virtual bool OnAddingGroup(IWorkspace workspace, BaseLibrarySet set)
        {
            // Returning false stops the group from being added.
            return true;
        }

        /// <summary>
        /// Set to true if you want to handle the entry context menu locally. You will need to implement GetEntryContextMenuItems.
        /// </summary>
        public virtual bool CustomEntryContextMenu
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the value of special flag used for enabling custom column addition
        /// </summary>
        public virtual bool ShowCustomFieldsAsColumns
        {
            get { return true; }
        }

        /// <summary>
        /// The label to display in the library
        /// </summary>
        public abstract string EmptyGroupLabel { get; set; }

        /// <summary>
        /// The label to display when no items are found in the library
        /// </summary>
        public virtual string NoItemsFoundLabel { get; set; }

        /// <summary>
        /// Special flag indicating whether the set can be searched against
        /// </summary>
        public virtual bool SearchEnabled { get { return true; } }

        /// <summary>
        /// Determines whether the recordings are physically deleted from the database when performing 
        /// the delete operation. The default is hard deletion and the flag can be set to one to perform
        /// soft deletion. In soft deletion mode the recordings are being marked as deleted, so they won't appear
        /// the next time library search is performed
        /// </summary>
        public virtual bool PhysicalDeletion { get { return false; } }

        #endregion Public Properties

        #region Library events

        /// <summary>
        /// Triggers global event informing the group that it should be refreshed
        /// </summary>
        public event EventHandler RefreshRequest;

        #endregion // Library events

        /// <summary>
        /// Triggers global event informing the group that it should be refreshed
        /// </summary>
        public void Refresh()
        {
            // Does nothing unless a listener has subscribed.
            RefreshRequest?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Indicates whether user changes were detected (for example: new recording detected
        /// by the recording monitor). The containing object will either update or ignore
        /// this event
        /// </summary>
        public event EventHandler<RecordingEntriesEventArgs> ChangesDetected;

        /// <summary>
        /// Lets monitors report new or changed entries; the subscriber decides whether to reload or
        /// ignore them.
        /// </summary>
        public void RaiseChangesDetected(IEnumerable<RecordingEntry> recordingEntries)
        {
            ChangesDetected?.Invoke(this, new RecordingEntriesEventArgs(recordingEntries));
        }

        /// <summary>
        /// Returns the string representation of the identifier
        /// </summary>
        /// <returns></returns>
        public string GetIdAsString()
        {
            // Uses the default Guid format, 32 hex digits in dash-separated groups.
            return ID.ToString();
        }
        #region Events

        /// <summary>
        /// The library set has been activated by the user
        /// </summary>
        public virtual void ActivateSet()
        {
        }

        /// <summary>
        /// The library set has been deactivated by the user
        /// </summary>
        public virtual void InactivateSet()
        {
        }

        /// <summary>
        /// The library set has been disposed by the user
        /// </summary>
        public virtual void DisposeSet()
        {
        }

        /// <summary>
        /// The container indicates that this group will be shown/hidden according to the user preference.
        /// </summary>
        /// <param name="isVisible">True if group is visible, false otherwise</param>
        public virtual void SetGroupVisible(bool isVisible)
        {
        }
        #endregion // Events

        #region Abstract methods

        /// <summary>
        /// Category name to use as the root of the recordings library.
        /// </summary>
        public abstract string Category { get; }

        /// <summary>
        /// When multiple plugins add groups this
        /// priority specifies the order by which the groups are added
        /// </summary>
        public abstract int CategoryTreePriority { get; }

        /// <summary>
        /// Deletes all recordings in library group.
        /// </summary>
        public abstract void DeleteGroup(IRecordingIndexer indexer);

        /// <summary>
        /// Retrieves a list of commands for the context menu for this library group. Use
        /// this to delete recordings or export them one by one
        /// </summary>
        /// <param name="items">A list of commands to include in the library context menu.</param>
        public abstract void GetContextMenuItems(List<ToolStripItem> items);

        /// <summary>
        /// Copies or moves library entries from one set to this group, based on whether SHIFT is held or not
        /// 
        /// IMPORTANT! Implementors have the responsibility to move recordings. In library repository scenario
        /// this can be based on the information stored in the RecordingEntry class. User entry class for that purpose
        /// to save your information
        /// </summary>
        /// <param name="workspace">In case you want to retrieve information from the workspace object</param>
        /// <param name="entries">List of library entries to move.</param>
        /// <param name="fromSet">Library set, recordings are moved from.</param>
        public abstract void MoveRecordings( IWorkspace workspace, List<RecordingEntry> entries, BaseLibrarySet fromSet );

        /// <summary>
        /// Sets up the user interface for this group in the library forms.
        /// </summary>
        /// <param name="control">A container control for the library forms.</param>
        /// <param name="workspace">Workspace reference object</param>
        public abstract void SetupUI(IWorkspace workspace, Control control);

        /// <summary>
        /// Tears down the user interface for this group in the library forms.
        /// </summary>
        /// <param name="control">A container control for the library forms.</param>
        public abstract void TearDownUI(Control control);

        /// <summary>
        /// Sets up the columns for the library forms
        /// </summary>
        /// <param name="columns">The columns for the library forms.</param>
        public abstract void SetupColumns(List<XColumnHeader> columns);

        /// <summary>
        /// Releases the columns in the library forms.
        /// </summary>
        /// <param name="columns">The columns to release.</param>
        public abstract void TearDownColumns(List<XColumnHeader> columns);

        /// <summary>
        /// Retrieves a list of commands for the context menu for the selected recording item. Use
        /// this to delete recordings or export them one by one
        /// </summary>
        /// <param name="items">A list of commands to include in the library context menu.</param>
        public abstract void GetEntryContextMenuItems(List<ToolStripItem> items);

        /// <summary>
        /// Deletes all entries from the library.
        /// </summary>
        /// <param name="workspace">The workspace from which to search</param>
        /// <param name="entries">The entries to delete.</param>
        public abstract Task<int> DeleteEntries(IWorkspace workspace, IEnumerable<RecordingEntry> entries );

        /// <summary>
        /// Activate comparator
        /// </summary>
        public abstract Task ActivateEntry( IWorkspace workspace, RecordingEntry entry );

        /// <summary>
        /// Searches for entries in the library.
        /// </summary>
        /// <param name="indexer">The recording indexer</param>
        public abstract Task<IEnumerable<RecordingEntry>> FindEntries(IRecordingIndexer indexer, LibrarySetFilter searchFilter);
        #endregion // Abstract methods
    }
    /// <summary>
    /// Carries the entries reported through ChangesDetected.
    /// </summary>
    public class RecordingEntriesEventArgs : EventArgs
    {
        /// <summary>
        /// Raised when changes are detected in recording library entries (
        /// for example : new recording detected by recordinmonitor)
        /// </summary>
        public RecordingEntriesEventArgs(IEnumerable<RecordingEntry> recordingEntries)
        {
            RecordingEntries = recordingEntries;
        }
        /// <summary>
        /// The list of entries that were changed
        /// </summary>
        public IEnumerable<RecordingEntry> RecordingEntries { get; }
    }
}
