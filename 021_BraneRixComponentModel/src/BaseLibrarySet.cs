using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// This is the library folder definition used in the recording library.
    /// </summary>
    public abstract class BaseLibrarySet
    {
        private bool _isBusy;
        /// <summary>
        /// This event is triggered when we need to refresh the UI.
        /// </summary>
        public event EventHandler RefreshRequest;
        /// <summary>
        /// This event is triggered when the state of Busy is changing.
        /// </summary>
        public event EventHandler BusyStateChanged;

        private List<RecordingEntry> _selectedEntries = new List<RecordingEntry>();

        /// <summary>
        /// Empty constructor.
        /// </summary>
        protected BaseLibrarySet()
        {

        }

        /// <summary>
        /// Holds the guid for this set.
        /// </summary>
        public Guid ID
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets the translated category name.
        /// </summary>
        public abstract string Category
        {
            get;
        }

        /// <summary>
        /// Gets the category priority.
        /// </summary>
        public abstract int CategoryTreePriority
        {
            get;
        }

        /// <summary>
        /// Gets/Sets the label shown when the group is empty.
        /// </summary>
        public abstract string EmptyGroupLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the label for the set. This will be the folder name or
        /// tab name in the library. Use Branerix.CommonStrings for translations.
        /// </summary>
        public string Label
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the info text for the set.
        /// </summary>
        public string InfoText
        {
            get;
            set;
        }

        /// <summary>
        /// Holds if this library is global, i e still there after restart.
        /// </summary>
        public bool IsGlobal
        {
            get;
            set;
        }

        /// <summary>
        /// If true, the set allows moving the matching subset to another folder.
        /// </summary>
        /// <remarks>
        /// The system folders cannot be renamed, but any other set can be relocated.
        /// </remarks>
        public virtual bool CanEditFolder
        {
            get
            {
                // Any set that reports itself as system cannot be edited, unless a subclass
                // overrides this.
                return !IsSystem;
            }
        }

        /// <summary>
        /// If true, the set allows delete the matching subset.
        /// </summary>
        /// <remarks>
        /// The system folders cannot be deleted, but any other set can be deleted.
        /// </remarks>
        public virtual bool CanDeleteContent
        {
            get
            {
                // Deletion follows the same system rule as editing by default.
                return !IsSystem;
            }
        }

        /// <summary>
        /// If true, the set allows dropping a folder onto it.
        /// </summary>
        /// <remarks>
        /// The system folders and the main library does not allow dropping folders onto it.
        /// </remarks>
        public virtual bool AllowsFolderDrop
        {
            get
            {
                // The default allows drops; system and main library sets must override this to
                // refuse them.
                return true;
            }
        }

        /// <summary>
        /// If true, this is a system folder and cannot be removed, edited or changed manually.
        /// These folders only allow you to see the recordings.
        /// </summary>
        public virtual bool IsSystem
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// If set, this text will replace the folder name as a the tip when you hover over a node.
        /// Use this to create instructions when you hover over folders.
        /// </summary>
        public virtual string Tooltip
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets an image to be applied to the current image in the ListView control.
        /// </summary>
        public virtual Image Image
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets/Sets true if the subset should not be allowed to add subfolders and not move the matching
        /// set to another folder. It does not prevent the user from deleting the subfolder,
        /// renaming it or moving it to another folder. It only disables manual organization.
        /// </summary>
        public virtual bool LockedGroup
        {
            get
            {
                // The setter discards values, so a subclass that wants locking must override both
                // accessors.
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Holds the subsets for the current set.
        /// </summary>
        public virtual IEnumerable<LibrarySetFilter> SubSets
        {
            get
            {
                // The default is null, not an empty sequence, so callers must check before
                // enumerating.
                return null;
            }
        }

        /// <summary>
        /// Call when the user intents to add a new group in the current set.
        /// </summary>
        /// <param name="_workspace"></param>
        /// <param name="set"></param>
        /// <returns></returns>
        public virtual bool OnAddingGroup(IWorkspace _workspace, BaseLibrarySet set)
        {
            // The default lets every new group be added; override to veto.
            return true;
        }

        /// <summary>
        /// This method will remove the held content. No documents will be actually deleted, but the
        /// SystemIndexProvider will be called for every document, to remove it from the list reference.
        /// </summary>
        /// <param name="indexer"></param>
        public abstract void DeleteGroup(IRecordingIndexer indexer);

        /// <summary>
        /// This method will insert items into the context menu for folders.
        /// </summary>
        /// <param name="items"></param>
        public abstract void GetContextMenuItems(List<ToolStripItem> items);

        /// <summary>
        /// This method should close all instances/connections and free up
        /// resources.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Returns true if the set provides its own context menu with commands.
        /// </summary>
        public virtual bool CustomEntryContextMenu
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True if this folder allows searches. Defaults to true.
        /// </summary>
        public virtual bool SearchEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True if this set/folder will physically delete and move the recordings.
        /// </summary>
        public virtual bool PhysicalDeletion
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the recordings to this set. They will be removed from the given set in fromSet.
        /// </summary>
        /// <param name="entries"></param>
        /// <param name="fromSet"></param>
        /// <param name="workspace"></param>
        public abstract void MoveRecordings(IWorkspace workspace, List<RecordingEntry> entries, BaseLibrarySet fromSet);

        /// <summary>
        /// Returns entries with the specified name.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="indexer"></param>
        /// <returns></returns>
        public abstract RecordingEntry[] FindEntriesWithRecordingName(string name, IRecordingIndexer indexer);

        /// <summary>
        /// Gets/Sets noitems found label for the group.
        /// </summary>
        public virtual string NoItemsFoundLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets selected entries for the group.
        /// </summary>
        public List<RecordingEntry> SelectedEntries
        {
            get
            {
                return _selectedEntries;
            }
            set
            {
                // The setter takes any list including null; readers then get null back.
                _selectedEntries = value;
            }
        }

        /// <summary>
        /// Setup UI.
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="control"></param>
        public abstract void SetupUI(IWorkspace workspace, Control control);

        /// <summary>
        /// This method will be called when the UI has been closed.
        /// </summary>
        /// <param name="control"></param>
        public abstract void TearDownUI(Control control);

        /// <summary>
        /// Setup the extra columns that are changing in this folder.
        /// Each folder sets up its own header columns, as they differ depending on folder content.
        /// </summary>
        /// <param name="columns"></param>
        public abstract void SetupColumns(List<XColumnHeader> columns);

        /// <summary>
        /// Remove the columns that are no longer needed.
        /// </summary>
        /// <param name="columns"></param>
        public abstract void TearDownColumns(List<XColumnHeader> columns);

        /// <summary>
        /// Property to manipulate the context menu for entries.
        /// </summary>
        /// <param name="items"></param>
        public abstract void GetEntryContextMenuItems(List<ToolStripItem> items);

        /// <summary>
        /// This method is called when we need to make note of a recording loaded, and
        /// add it to the last used list.
        /// </summary>
        /// <param name="entry"></param>
        public abstract void RecordingLoaded(RecordingEntry entry);

        /// <summary>
        /// Physically delete the entries.
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="entries"></param>
        /// <returns>Returns the number of not found entries.</returns>
        public abstract int DeleteEntries(IWorkspace workspace, IEnumerable<RecordingEntry> entries);

        /// <summary>
        /// Activates an entry by loading it in to the current workspace.
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="entry"></param>
        public abstract void ActivateEntry(IWorkspace workspace, ref RecordingEntry entry);

        /// <summary>
        /// Method will check if the indexer contains a match against the specified entry.
        /// </summary>
        /// <param name="indexer"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        public abstract bool ContainsEntry(IRecordingIndexer indexer, RecordingEntry entry);

        /// <summary>
        /// Method will return a subset of entries when a search is executed against this set.
        /// </summary>
        /// <param name="indexer"></param>
        /// <param name="searchFilter"></param>
        /// <param name="subFilter"></param>
        /// <returns></returns>
        public abstract IEnumerable<RecordingEntry> FindEntries(IRecordingIndexer indexer,
            LibrarySetFilter searchFilter, LibrarySetFilter subFilter);

        /// <summary>
        /// Method will return the entry count of with the indexer.
        /// </summary>
        /// <param name="indexer"></param>
        /// <returns></returns>
        public abstract long ItemsInGroup(IRecordingIndexer indexer);

        /// <summary>
        /// Returns a collection of command tuples.
        /// </summary>
        public abstract IEnumerable<LibrarySetCommand> Commands
        {
            get;
        }

        /// <summary>
        /// Executes the given command.
        /// </summary>
        /// <param name="command"></param>
        public abstract void ExecuteCommand(string command);

        /// <summary>
        /// Called to trigger a refresh.
        /// </summary>
        public void Refresh()
        {
            // Raised synchronously on the calling thread; UI handlers may need to marshal.
            if (RefreshRequest != null)
            {
                RefreshRequest(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets/Sets the busy state. If IsBusy is set to true, the
        /// UI will be disabled, and you can show progress by subscribing to the
        /// workspaces progress handling.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // The event fires only on a real change, so repeated sets to the same state do not
                // notify again.
                if (_isBusy != value)
                {
                    _isBusy = value;
                    if (BusyStateChanged != null)
                    {
                        BusyStateChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

    }
}
