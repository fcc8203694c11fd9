/*
 * Holds a scrolling stack of task panes, each a TaskPaneContainer that wraps a caller's
 * UserControl and carries an ID. AddTaskPane builds a container through the overridable
 * CreateContainer, docks it to the top and wires its ControlSelected event, so selecting one pane
 * clears all the others. Adding or removing a container as a child raises TaskItemAdded or
 * TaskItemRemoved. The move events fire only when a caller invokes the Raise methods; this class
 * never reorders panes itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class TaskListBox : UserControl
    {
        #region Public Events
        public event TaskListEventHandler TaskItemRemoved;

        public event TaskListEventHandler TaskItemAdded;

        public event TaskListEventHandler TaskMovesUp;

        public event TaskListEventHandler TaskMovesDown;
        #endregion

        #region Private Fields
        /// <summary>
        /// Handed to each container when it is created.
        /// </summary>
        private Color _captionBarColor = Color.LightGray;
        private bool _showSelection = true;
        #endregion

        #region Constructors
        public TaskListBox()
        {
            this.AutoScroll = true;
            InitializeComponent();
            this.AllowDrop = true;
        }
        #endregion

        #region Public Properties
        [Category("Appearance")]
        public Color CaptionBarColor { get { return _captionBarColor; } set { _captionBarColor = value; } }

        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowSelection { get { return _showSelection; } set { _showSelection = value; } }
        #endregion

        #region Private Methods
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // TaskListBox
            //
            this.Name = "TaskListBox";
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the first child whose Selected is true, or null when there is none.
        /// </summary>
        public TaskPaneContainer GetSeleted()
        {
            foreach (object c in this.Controls)
            {
                if (((TaskPaneContainer)c).Selected)
                    return (TaskPaneContainer)c;
            }
            return null;
        }

        /// <summary>
        /// Compares IDs with string equality and returns the first match or null.
        /// </summary>
        public Control GetTaskPaneByID(string id)
        {
            foreach (TaskPaneContainer control in this.Controls)
            {
                if (control.ID == id)
                    return control;
            }
            return null;
        }
        #endregion

        protected override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
        }

        /// <summary>
        /// Same lookup as GetTaskPaneByID, but children that are not TaskPaneContainer are skipped.
        /// </summary>
        internal TaskPaneContainer GetTaskPaneContainerByID(string id)
        {
            foreach (object control in this.Controls)
            {
                TaskPaneContainer container = control as TaskPaneContainer;
                if (container != null && container.ID == id)
                    return container;
            }
            return null;
        }

        /// <summary>
        /// Override to supply a derived container; it receives the list's current BackColor,
        /// CaptionBarColor and ShowSelection.
        /// </summary>
        protected virtual TaskPaneContainer CreateContainer(string title, string id, UserControl task)
        {
            return new TaskPaneContainer(task, title, id, this.BackColor, CaptionBarColor, ShowSelection);
        }

        public void AddTaskPane(string title, string id, string htmlHelpFilePath, UserControl task, bool activate)
        {
            // The tags link the pair: the task carries its ID and the container carries the task.
            task.Tag = id;
            TaskPaneContainer container = CreateContainer(title, id, task);
            container.Dock = DockStyle.Top;
            // Setting Parent adds the container to Controls, which raises TaskItemAdded through
            // OnControlAdded before the reordering and activation below.
            container.Parent = this;
            container.Tag = task;
            container.TabIndex = 0;
            container.ControlSelected += new System.EventHandler(container_GotFocus);
            // Index 0 is the front of the z-order, and WinForms docks from the back, so with Top
            // docking the new pane is docked after earlier ones and stacks beneath them.
            this.Controls.SetChildIndex(container, 0); // reserve important placement

            if (activate)
            {
                // Selects and focuses the new pane, then scrolls the list so that pane is in view.
                container.Select();
                container.Focus();
                this.ScrollToControl(container);
            }
        }

        /// <summary>
        /// Clears Selected on every pane and refreshes each one so its look updates, then marks
        /// only the sender; a sender of any other type changes nothing.
        /// </summary>
        private void container_GotFocus(object sender, System.EventArgs e)
        {
            if (sender is TaskPaneContainer)
            {
                foreach (object c in this.Controls)
                {
                    if (c is TaskPaneContainer)
                    {
                        ((TaskPaneContainer)c).Selected = false;
                        ((TaskPaneContainer)c).Refresh();
                    }
                }
                ((TaskPaneContainer)sender).Selected = true;
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);

            // Fires only for TaskPaneContainer children, and passes the removed control together
            // with its ID.
            if (TaskItemRemoved != null)
            {
                TaskPaneContainer tpc = e.Control as TaskPaneContainer;
                if (tpc != null)
                {
                    TaskItemRemoved(this, new TaskListEventArgs(e.Control, tpc.ID));
                }
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // Mirrors OnControlRemoved, so panes added through AddTaskPane are announced here.
            if (TaskItemAdded != null)
            {
                TaskPaneContainer tpc = e.Control as TaskPaneContainer;
                if (tpc != null)
                {
                    TaskItemAdded(this, new TaskListEventArgs(e.Control, tpc.ID));
                }
            }
        }

        /// <summary>
        /// Only notifies handlers and does nothing when none are attached; moving the pane is left
        /// to those handlers.
        /// </summary>
        public void RaiseTaskMovesUp(TaskPaneContainer container)
        {
            if (TaskMovesUp != null)
            {
                TaskMovesUp(this, new TaskListEventArgs(container, container.ID));
            }
        }

        public void RaiseTaskMovesDown(TaskPaneContainer container)
        {
            if (TaskMovesDown != null)
            {
                TaskMovesDown(this, new TaskListEventArgs(container, container.ID));
            }
        }

    } // end class

    /// <summary>
    /// Event data that pairs the affected control with its pane ID.
    /// </summary>
    public class TaskListEventArgs : ControlEventArgs
    {
        #region Private Fields
        private string  _id;
        #endregion

        public TaskListEventArgs(Control control, string id)
            : base(control)
        {
            _id = id;
        }

        /// <summary>
        /// Gets the task container id.
        /// </summary>
        public string ID { get { return _id; } }
    } // end class
}
