/*
 * A Windows Forms control edits one heading title that is kept in a PropertyBag under the "Title"
 * key. The constructor seeds its own bag with an empty title, and a host can swap in another bag
 * through DataSource. On Load the text box is filled from the bag. Each edit raises
 * DataSourceChanged, but the typed text is written back to the bag only when the host calls
 * ITaskControl.Apply.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ReportingSheets.Properties;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.ReportingSheets
{
    /// <summary>
    /// Provides a user interface to adjust the title of a heading.
    /// </summary>
    public class HeadingEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        #region Member Variables
        /// <summary>
        /// The bag being edited. After a PropertyBag is assigned through DataSource, Apply writes
        /// into that caller-owned bag rather than a copy.
        /// </summary>
        private PropertyBag _properties;
        private IWorkspace _workspace;
        #endregion

        /// <summary>
        /// Creates a new instance of the HeadingEditor class.
        /// </summary>
        public HeadingEditor() :
            base()
        {
            InitializeComponent();

            _properties = new PropertyBag();
            // Seeding the key lets Load find a title even when no data source is ever assigned;
            // the box then shows an empty string.
            _properties[Schema.Title] = string.Empty;
        }

        #region -> Events <-

        /// <summary>
        /// Listeners are notified on every keystroke, before Apply has copied the text, so the bag
        /// still holds the old title when this fires.
        /// </summary>
        public event EventHandler DataSourceChanged;

        #endregion

        #region -> ITaskControl <-

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return false; }
        }
        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        #endregion

        #region -> ITaskPaneActions <-

        public bool CanCollapse
        {
            get { return true; }
        }

        #endregion

        #region -> ITaskControl Members <-

        bool ITaskControl.Closing()
        {
            return true;
        }

        void ITaskControl.Apply()
        {
            // This is the only place the typed text reaches the bag; until the host calls Apply,
            // edits exist only in the text box.
            _properties[Schema.Title] = _sectionTitleTextBox.Text;
        }

        #endregion

        #region -> Properties <-

        public object DataSource
        {
            get { return _properties; }
            set 
            { 
                // A null or non-PropertyBag value fails this test and is ignored, so the previous
                // bag, at first the seeded one, stays in use.
                if ( value is PropertyBag )
                {
                    _properties = value as PropertyBag;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Workspace property value
        /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }
        #endregion
        #region -> Methods <-

        /// <summary>
        /// This function will raise the DataSourceChanged event.
        /// </summary>
        public void RaiseDataSourceChangedEvent()
        {
            // The delegate is null when nothing has subscribed, so invoking it unchecked would
            // throw.
            if ( this.DataSourceChanged != null )
            {
                this.DataSourceChanged( this, EventArgs.Empty );
            }
        }
        #endregion 

        #region -> Event Handlers <-

        private void PlaceHolderEditor_Load(object sender, System.EventArgs e)
        {
            if ( _properties.ValueExists( Schema.Title) )
            {
                // The stored title must be a string or null, because the cast throws for any other
                // type.
                _sectionTitleTextBox.Text = (string)_properties[Schema.Title];
            }
        }

        private void _sectionTitleTextBox_TextChanged(object sender, EventArgs e)
        {
            this.RaiseDataSourceChangedEvent();
        }

        #endregion

        #region -> Schema <-
        /// <summary>
        /// Defines the property identifiers for the heading editor.
        /// </summary>
        private static class Schema
        {
            internal const string Title = "Title";
        }
        #endregion

        #region Designer-Created Code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _sectionTitleTextBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Load and TextChanged handlers are attached here, so the constructor must call this
        /// before either handler can run.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeadingEditor));
            this.label1 = new System.Windows.Forms.Label();
            this._sectionTitleTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _sectionTitleTextBox
            // 
            resources.ApplyResources(this._sectionTitleTextBox, "_sectionTitleTextBox");
            this._sectionTitleTextBox.Name = "_sectionTitleTextBox";
            this._sectionTitleTextBox.TextChanged += new System.EventHandler(this._sectionTitleTextBox_TextChanged);
            // 
            // PlaceHolderEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._sectionTitleTextBox);
            this.Controls.Add(this.label1);
            this.Name = "PlaceHolderEditor";
            this.Load += new System.EventHandler(this.PlaceHolderEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
