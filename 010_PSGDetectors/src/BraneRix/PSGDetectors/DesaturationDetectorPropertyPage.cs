/*
 * Edits the four desaturation values through text boxes. Setting DataSource stores the settings
 * object and fills the boxes through UpdateUI. Reading DataSource calls Apply, which parses each
 * box and writes only the values that parse into the shared DesaturationSettings object. Any text
 * change in a box raises DataSourceChanged, and the event's add and remove accessors update the
 * handler list without a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary;


namespace BraneRix.PSGDetectors
{
    public class DesaturationDetectorPropertyPage : UserControl, ITaskControl, ITaskPaneActions
    {

        /// <summary>
        /// Null until DataSource receives a DesaturationDetectorSettings; any other object also
        /// leaves it null, because the setter uses the as operator.
        /// </summary>
        private DesaturationDetectorSettings settings;
        private IWorkspace workspace;
        /// <summary>
        /// Backing delegate for DataSourceChanged; it is read without a snapshot in
        /// RaiseDataSourceChangedEvent and OnTextBoxTextChanged.
        /// </summary>
        private EventHandler onDataSourceChanged;

        private System.ComponentModel.IContainer components;
        private ErrorProvider errorProvider;
        private TextBox longestPlateauDurationText;
        private TextBox minimumDesaturationText;
        private Label label3;
        private Label label1;
        private TextBox shortestDurationText;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label4;
        private TextBox lowestSpO2Text;
        
        #region Windows Form Designer generated code

        public DesaturationDetectorPropertyPage()
	    {
	        //
            // Required for Windows Form Designer support
            //
		    InitializeComponent();
	    }

        #endregion

        #region ITaskUI members

        public event EventHandler DataSourceChanged
        {
            // Combines the new handler with a snapshot of the list and publishes the result with
            // CompareExchange. If another thread replaced the field in between, the returned value
            // differs from the snapshot, and the loop retries with the newer list.
            add
            {
                EventHandler handler = onDataSourceChanged;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedValue =
                        (EventHandler)Delegate.Combine(comparand, value);
                        handler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                            ref onDataSourceChanged, updatedValue, comparand);
                }
                while ((Object)handler != (Object)comparand);

            }
            // Same retry loop as add, using Delegate.Remove; removing a handler that is not in the
            // list leaves the list unchanged.
            remove
            {
                EventHandler handler = onDataSourceChanged;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedValue =
                        (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(
                        ref onDataSourceChanged, updatedValue, comparand);
                }
                while ((Object)handler != (Object)comparand);
            }
        }

        public bool Closing()
        {
            return true;
        }

        /// <summary>
        /// Each box is handled on its own: a box that fails to parse keeps its old setting and gets
        /// an error marker, while the others still apply. Example: "2.5" in the minimum box and
        /// "abc" in the shortest-duration box sets MinimumDrop to 2.5 and leaves
        /// ShortestDesaturationDuration as it was.
        /// </summary>
        public void Apply()
        {
            // With no settings, the boxes are not even parsed, so no error markers change.
            if (settings == null)
                return;
           double value;
           if (TryReadValue(minimumDesaturationText, out value))
               settings.GetDesaturationSettings().MinimumDrop = value;
           if (TryReadValue(this.shortestDurationText, out value))
               settings.GetDesaturationSettings().ShortestDesaturationDuration = value;
           if (TryReadValue(longestPlateauDurationText, out value))
               settings.GetDesaturationSettings().LongestPlateauDuration = value;
           if (TryReadValue(lowestSpO2Text, out value))
               settings.GetDesaturationSettings().LowestSaturationValue = value;
           
    
        }

        // Parses a box with the current culture and shows or clears its error marker.
        private bool TryReadValue(TextBox box, out double value)
        {
            // On failure TryParse sets value to 0, but every caller ignores value when false is
            // returned.
            bool ok = double.TryParse(box.Text, out value);
            errorProvider.SetError(box, ok ? string.Empty : Strings.InvalidNumber);
            return ok;
        }

        /// <summary>
        /// Reading DataSource first applies the text boxes to the settings, so a read can change
        /// the settings.
        /// </summary>
        public object DataSource
        {
            get
            {
                Apply();
                return settings;
            }
            set
            {
                // Null, or any object that is not a DesaturationDetectorSettings, sets settings to
                // null, and UpdateUI then leaves the boxes as they were.
                settings = value as DesaturationDetectorSettings;
                UpdateUI();
            }
        }

        public IWorkspace Workspace
        {
            get
            {
                return workspace;
            }
            set
            {
                workspace = value;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (onDataSourceChanged != null)
                onDataSourceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// ToString uses the current culture, the same culture TryParse reads with, so a value
        /// written here parses back in Apply.
        /// </summary>
        private void UpdateUI()
        {
            if (settings == null)
                return;
           
            // Assigning Text fires TextChanged, so filling the four boxes can raise
            // DataSourceChanged up to four times.
            minimumDesaturationText.Text = settings.GetDesaturationSettings().MinimumDrop.ToString();
            shortestDurationText.Text = settings.GetDesaturationSettings().ShortestDesaturationDuration.ToString();
            longestPlateauDurationText.Text = settings.GetDesaturationSettings().LongestPlateauDuration.ToString();
            lowestSpO2Text.Text = settings.GetDesaturationSettings().LowestSaturationValue.ToString();
        }

        public bool CanClose
        {
            get { return true; }
        }

        public bool HasInfo
        {
            get { return true; }
        }

        public int HelpID
        {
            get { return 0; }
        }

        public bool ShowNumber
        {
            get { return true; }
        }

        public bool CanCollapse
        {
            get { return true; }
        }

      

        #endregion


        /// <summary>
        /// Raises DataSourceChanged on every edit, including the assignments in UpdateUI; it does
        /// not call Apply, so the settings change only when Apply runs.
        /// </summary>
        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            if (onDataSourceChanged != null)
                onDataSourceChanged(this, EventArgs.Empty);
        }

        #region Designer

        /// <summary>
        /// components owns the ErrorProvider created in InitializeComponent, so disposing it also
        /// disposes that provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and positions come from resources; each of the four text boxes is wired to
        /// OnTextBoxTextChanged, and errorProvider is attached to this control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesaturationDetectorPropertyPage));
            this.errorProvider = new ErrorProvider(this.components);
            this.longestPlateauDurationText = new TextBox();
            this.minimumDesaturationText = new TextBox();
            this.label3 = new Label();
            this.label1 = new Label();
            this.shortestDurationText = new TextBox();
            this.label2 = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lowestSpO2Text = new TextBox();
            this.label4 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // longestPlateauDurationText
            // 
            resources.ApplyResources(this.longestPlateauDurationText, "longestPlateauDurationText");
            this.longestPlateauDurationText.Name = "longestPlateauDurationText";
            this.longestPlateauDurationText.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // minimumDesaturationText
            // 
            resources.ApplyResources(this.minimumDesaturationText, "minimumDesaturationText");
            this.minimumDesaturationText.Name = "minimumDesaturationText";
            this.minimumDesaturationText.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // shortestDurationText
            // 
            resources.ApplyResources(this.shortestDurationText, "shortestDurationText");
            this.shortestDurationText.Name = "shortestDurationText";
            this.shortestDurationText.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lowestSpO2Text, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.longestPlateauDurationText, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.shortestDurationText, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.minimumDesaturationText, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lowestSpO2Text
            // 
            resources.ApplyResources(this.lowestSpO2Text, "lowestSpO2Text");
            this.lowestSpO2Text.Name = "lowestSpO2Text";
            this.lowestSpO2Text.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // DesaturationDetectorPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DesaturationDetectorPropertyPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
