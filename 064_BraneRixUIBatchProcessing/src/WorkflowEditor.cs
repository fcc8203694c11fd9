/*
 * Edits the workflow protocol held by a WorkflowEditorSheet. On load it lists the engine's task
 * plugins grouped by category, and shows a properties pane plus one editor pane for each stored
 * task. Adding a selected plugin creates a task, appends it to the protocol and adds its editor
 * pane. Move and remove events from the task list are applied to the protocol through the task
 * held by each pane's editor. The buttons export the protocol to XML, save and close the sheet, or
 * close it without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.UI.BatchProcessing.Resources;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Properties;

namespace BraneRix.UI.BatchProcessing
{
    /// <summary>
    /// A workflow editor used within an application shell.
    /// </summary>
    public partial class WorkflowEditor : UserControl
    {
        /// <summary>
        /// The sheet that owns the edited protocol; every handler reaches the protocol, the
        /// workspace and the workflow engine through it.
        /// </summary>
        private WorkflowEditorSheet _document;
        private WorkflowProperties _propertiesControl;

        #region Constructors
        /// <summary>
        /// Only the constructor that takes a sheet sets _document, and the load and button handlers
        /// all dereference it.
        /// </summary>
        private WorkflowEditor()
        {
        }

        public WorkflowEditor(WorkflowEditorSheet document)
        {
            _document = document;            
            _document.DirtyChanged += this.OnDocumentDirtyChanged;
            InitializeComponent();
        }
        #endregion

        #region Destructor
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose(); 
            }
            base.Dispose(disposing);
        }
        #endregion  

        #region EventHandlers
        private void OnDocumentDirtyChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets up the available tasks.
        /// </summary>
        private void WorkflowEditor_Load(object sender, EventArgs e)
        {
            // Plugins are copied into a list so they can be sorted by Category before they are
            // added, which makes the list view groups get created in category order.
            List<IWorkflowTaskPlugin> plugins = new List<IWorkflowTaskPlugin>();
            foreach (IWorkflowTaskPlugin plugin in _document.Workspace.Application.WorkflowEngine.TaskPlugins)
                plugins.Add(plugin);
            plugins.Sort(
                delegate(IWorkflowTaskPlugin a, IWorkflowTaskPlugin b)
                { return a.Category.CompareTo(b.Category); }
            );
            foreach (IWorkflowTaskPlugin plugin in plugins)
                AddPluginToListView(plugin);

            // When there is a protocol, the properties pane title carries its name and each stored
            // task gets a pane that is not activated. When there is none, only an untitled
            // properties pane is added.
            if (null != _document.Protocol)
            {
                CreateWorkflowProperties(_document.Protocol.Info.Name);
                foreach (WorkflowTask step in _document.Protocol.Tasks)
                    AddStepToTaskList(step, false);
            }
            else
            {
                CreateWorkflowProperties(string.Empty);
            }
        }

        private void CreateWorkflowProperties(string name)
        {
            // The title is the localized caption alone, or the caption followed by " - " and the
            // name; a protocol named Filter gives the caption followed by " - Filter".
            string workflowProperties = string.Empty;
            workflowProperties = Strings.WorkflowProperties;
            if (!string.IsNullOrEmpty(name))
                workflowProperties = workflowProperties + " - " + name;
            
            _propertiesControl = new WorkflowProperties(_document.Protocol);
            _propertiesControl.NameChanged += new EventHandler(OnWorkflowNameChanged);
            _propertiesControl.DescriptionChanged += new EventHandler(OnWorkflowDescriptionChanged);
            // The properties pane uses the fixed id "workflow.properties" and is activated, since
            // the last argument is true.
            _workflowTaskList.AddTaskPane(
                workflowProperties,
                "workflow.properties",
                "",
                _propertiesControl,
                true
            );
        }

        private void OnWorkflowDescriptionChanged(object sender, EventArgs e)
        {
            // The new description is taken from the sender's string form, not from the event args,
            // and is written only when a protocol exists.
            if (null != _document.Protocol)
                _document.Protocol.Info.SetDescription(sender.ToString());
        }

        private void OnWorkflowNameChanged(object sender, EventArgs e)
        {
            // Only a string sender updates the name. It is written to this control's Name and to
            // the sheet, whose setter passes a changed name on to the protocol info.
            string name = sender as string;
            if (null != name)
            {
                this.Name = name;
                _document.Name = name;
            }
        }

        /// <summary>
        /// Puts the available plugin in the list view.
        /// </summary>
        /// <param name="plugin">The plugin that will be shown.</param>
        private void AddPluginToListView(IWorkflowTaskPlugin plugin)
        {
            ListViewGroup group = FindOrCreateGroup(plugin.Category);
            ListViewItem item = new ListViewItem(plugin.Name);
            item.Group = group;
            item.Tag = plugin;
            item.ToolTipText = plugin.Description;
            _availableWorkflowStepsListView.Items.Add(item);
        }

        /// <summary>
        /// Creates a new listview group out of a category.
        /// </summary>
        /// <param name="category">The category on which the new group is based.</param>
        private ListViewGroup FindOrCreateGroup(string category)
        {
            // Groups are looked up by key. Adding a group with the category as both key and header
            // lets later plugins of the same category find it instead of creating a duplicate.
            ListViewGroup group = _availableWorkflowStepsListView.Groups[category];
            if (null == group)
                group = _availableWorkflowStepsListView.Groups.Add(category, category);
            return group;
        }

        /// <summary>
        /// The _addStep button has been clicked.
        /// </summary>
        private void _addStep_Click(object sender, EventArgs e)
        {
            AddActiveStepToTaskList();
        }

        /// <summary>
        /// A step in the available task list has been double clicked.
        /// </summary>
        private void _availableWorkflowStepsListView_DoubleClick(object sender, EventArgs e)
        {
            AddActiveStepToTaskList();
        }

        /// <summary>
        /// Adds the selected plugin in the list view to the task list.
        /// </summary>
        private void AddActiveStepToTaskList()
        {
            // Only the first selected item is used, since the list view allows a single selection.
            // An item whose Tag is not a plugin is ignored.
            if (_availableWorkflowStepsListView.SelectedItems.Count > 0)
            {
                ListViewItem item = _availableWorkflowStepsListView.SelectedItems[0];
                IWorkflowTaskPlugin plugin = item.Tag as IWorkflowTaskPlugin;
                if (null != plugin)
                    AddPluginToTaskList(plugin, true);
            }
        }

        /// <summary>
        /// Converts the plugin into an editor and a step and adds it to the task list.
        /// </summary>
        /// <param name="plugin">The plugin that will be be converted to an editor and a step.</param>
        private void AddPluginToTaskList(IWorkflowTaskPlugin plugin, bool activate)
        {
            // A plugin that returns no editor gets DefaultStepEditorControl. Without a protocol
            // the new task is neither stored nor shown.
            WorkflowTask step = plugin.CreateTask();
            Control editor = plugin.CreateEditor();
            if (null == editor)
                editor = new DefaultStepEditorControl();
            if (null != _document.Protocol)
            {
                _document.Protocol.Add(step);
                AddTaskControlToTaskList(step, editor, plugin.Name, plugin.ID, activate);
            }
        }

        private void AddStepToTaskList(WorkflowTask step, bool activate)
        {
            // Stored tasks are matched to plugins by PluginID. A task whose plugin is not found
            // stays in the protocol but gets no pane.
            IWorkflowTaskPlugin plugin = _document.Workspace.Application.WorkflowEngine.TaskPlugins.Find(step.PluginID);
            if (null != plugin)
            {
                Control editor = plugin.CreateEditor();
                if (null == editor)
                    editor = new DefaultStepEditorControl();
                AddTaskControlToTaskList(step, editor, plugin.Name, plugin.ID, activate);
            }
        }

        private void AddTaskControlToTaskList(WorkflowTask step, Control editor, string name, string id, bool activate)
        {
            // Only editors implementing IWorkflowTaskEditor get a pane. Each one receives its
            // task, including in Tag, and the workspace; editors that accept input parameters also
            // get the application's parameters. AddTaskPane takes a UserControl, so an editor must
            // derive from it.
            IWorkflowTaskEditor stepEditor = editor as IWorkflowTaskEditor;
            if (null != stepEditor)
            {
                stepEditor.Task = step;
                editor.Tag = step;
                stepEditor.Workspace = _document.Workspace;
                IReceiveInputParameters inputReceiver = stepEditor as IReceiveInputParameters;
                if (null != inputReceiver)
                    inputReceiver.Parameters = _document.Workspace.Application.Parameters;
                _workflowTaskList.AddTaskPane(name, id, string.Empty, (UserControl)editor, activate);
            }
        }

        /// <summary>
        /// Moves a step up in the list.
        /// </summary>
        private void OnTaskMovesUp(object sender, TaskListEventArgs e)
        {
            // The pane's first child is taken to be the task editor, and its Task identifies the
            // protocol entry to move up. Panes with no children are ignored.
            if (e.Control.Controls.Count > 0)
            {
                IWorkflowTaskEditor editor = (IWorkflowTaskEditor)e.Control.Controls[0];
                _document.Protocol.MoveUp(editor.Task);
            }
        }

        /// <summary>
        /// Moves a step down in the list.
        /// </summary>
        private void OnTaskMovesDown(object sender, TaskListEventArgs e)
        {
            if (e.Control.Controls.Count > 0)
            {
                // Same lookup as moving up, here moving the task one place down in the protocol.
                IWorkflowTaskEditor editor = (IWorkflowTaskEditor)e.Control.Controls[0];
                _document.Protocol.MoveDown(editor.Task);
            }
        }

        /// <summary>
        /// Removes a step from the list.
        /// </summary>
        private void OnTaskItemRemoved(object sender, TaskListEventArgs e)
        {
            if (e.Control.Controls.Count > 0)
            {
                // Removes the editor's task from the protocol, so the protocol stays in step with
                // the panes that are left.
                IWorkflowTaskEditor editor = (IWorkflowTaskEditor)e.Control.Controls[0];
                _document.Protocol.Remove(editor.Task);
            }
        }
        #endregion

        private void OnPaintPanel(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel light gray separator line near the top of the button panel.
            e.Graphics.DrawLine(Pens.LightGray, 0, 1, _panelA.Width, 1);
        }

        private void OnExportWorkflow(object sender, EventArgs e)
        {
            try
            {
                // The file name defaults to the sheet name. The file is written as indented UTF-16
                // XML, with the protocol's own output wrapped in a Workflow root element, and any
                // exception ends in a message box.
                SaveFileDialog openSaveDialog = new SaveFileDialog();
                openSaveDialog.Filter = "xml file|*.xml";
                openSaveDialog.Title = "Export Workflow to xml";
                openSaveDialog.FileName = _document.Name;
                if (openSaveDialog.ShowDialog() == DialogResult.OK)
                {
                    XmlTextWriter xml = new XmlTextWriter(openSaveDialog.FileName, Encoding.Unicode);
                    xml.Formatting = Formatting.Indented;
                    xml.WriteStartDocument();
                    xml.WriteStartElement("Workflow");
                    _document.Protocol.Save(xml);
                    xml.WriteEndElement();
                    xml.WriteEndDocument();
                    xml.Close();
                }
            }
            catch { MessageBox.Show("Writing file failed"); }
        }

        private void OnSaveAndCloseButtonCLick(object sender, EventArgs e)
        {
            // Save runs before the sheet is closed, so if Save throws the sheet stays open.
            _document.Save();
            _document.Workspace.Sheets.Close(_document);
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Closes the sheet without calling Save.
            _document.Workspace.Sheets.Close(_document);
        }
    }
}
