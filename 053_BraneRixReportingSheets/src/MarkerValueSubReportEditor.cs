/*
 * Edits the settings of a marker value sub-report: a checkable list of marker types filtered by a
 * search box, a significant-digit count, new minimum and maximum values, and an invert flag. The
 * settings live in a PropertyBag exposed as DataSource. Load fills the list when a workspace is
 * set and then copies the bag into the controls; Apply copies the controls back. Checked types are
 * tracked in selTypes rather than in the list rows, so a selection survives when filtering
 * rebuilds the rows. Edits raise DataSourceChanged, while the bag changes only on Apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.ReportEngine;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
    public class MarkerValueSubReportEditor : UserControl, ITaskControl, ITaskPaneActions
    {
        /// <summary>
        /// Supplies the marker types. If it is not set before Load, the list stays empty and the
        /// bag is never shown.
        /// </summary>
        private IWorkspace workspace;
        private PropertyBag dataBag;
        /// <summary>
        /// Marker types the user has checked, in the order they were checked. SaveMarkerTypes
        /// writes them out in this order.
        /// </summary>
        private List<IMarkerTypeInfo> selTypes;
        /// <summary>
        /// True while FilterTypes rebuilds the list, so that lvTypes_ItemChecked ignores check
        /// events from clearing and re-adding rows instead of editing selTypes and raising
        /// DataSourceChanged.
        /// </summary>
        private bool suspendCheckUpdate;

        public MarkerValueSubReportEditor()
        {
            dataBag = new PropertyBag();
            selTypes = new List<IMarkerTypeInfo>();
            InitializeComponent();
            //Workaround for some localization problem
            textBoxSignificantDigits.Text = textBoxNewMin.Text = "";
            textBoxNewMax.Text = "";
            // Invert starts checked; LoadDataBag overwrites this only when the bag holds a bool
            // Invert value.
            checkBoxInvert.Checked = true;
         }


        /// <summary>
        /// Every change to the search text rebuilds the list from the full set of marker types.
        /// </summary>
        void searchBox_TextChanged(object sender, EventArgs e)
        {
            FilterTypes();
        }


        public bool CanClose
        {
            get
            {
                return true;
            }
        }

        public bool HasInfo
        {
            get
            {
                return false;
            }
        }

        public int HelpID
        {
            get
            {
                return 0;
            }
        }

        public event EventHandler DataSourceChanged;

        bool ITaskControl.Closing()
        {
            return true;
        }

        /// <summary>
        /// Each number is written only when its text parses, so an empty or unparsable box leaves
        /// the earlier bag value as it was. Invert and the type list are written on every call.
        /// </summary>
        void ITaskControl.Apply()
        {
            int sigCount;
            if (int.TryParse(textBoxSignificantDigits.Text, out sigCount))
                dataBag[BuildInTableElmentsProperties.NumberOfSignificantDigits] = sigCount;

            double newv = 0;
            if (Utilities.TryParseInvariant(textBoxNewMin.Text, ref newv))
                dataBag[BuildInTableElmentsProperties.NewMin] = newv;

            if (Utilities.TryParseInvariant(textBoxNewMax.Text, ref newv))
                dataBag[BuildInTableElmentsProperties.NewMax] = newv;

            dataBag[BuildInTableElmentsProperties.Invert] = checkBoxInvert.Checked;

            dataBag[BuildInTableElmentsProperties.TypesCSV] = SaveMarkerTypes();
        }

        /// <summary>
        /// Writes each selected type's text followed by a semicolon; for example, two types give
        /// "A;B;" and none gives an empty string. LoadDataBag splits on ';' and drops empty
        /// entries, so the trailing separator is harmless.
        /// </summary>
        private string SaveMarkerTypes()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var t in selTypes)
            {
                sb.Append(t.Type.ToString());
                sb.Append(';');
            }
            return sb.ToString();
        }


        public object DataSource
        {
            get
            {
                return dataBag;
            }
            set
            {
                // A null or non-PropertyBag value is ignored and the current bag stays.
                if (value is PropertyBag)
                {
                    this.dataBag = value as PropertyBag;
                }
            }
        }

        public IWorkspace Workspace
        {
            set
            {
                 this.workspace = value;
            }
            get
            {
                return this.workspace;
            }
        }

        public void RaiseDataSourceChangedEvent()
        {
            if (this.DataSourceChanged != null)
            {
                this.DataSourceChanged(this, EventArgs.Empty);
            }
        }

        private void MarkerValueSubReportEditor_Load(object sender, EventArgs e)
        {
            if(this.workspace != null)
            {
                // The list is filled before the bag is read. LoadDataBag fills selTypes afterwards
                // and calls FilterTypes again so the restored types appear checked.
                this.SuspendLayout();
                FilterTypes();
                this.ResumeLayout();
                LoadDataBag();
            }
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on the label or the type text; for
        /// example, searching "ab" keeps a type labelled "Tab". An empty search keeps every type.
        /// </summary>
        private void FilterTypes()
        {
            lvTypes.SuspendLayout();
            suspendCheckUpdate = true;
            lvTypes.Items.Clear();
            if (this.workspace != null)
            {
                foreach (IMarkerTypeInfo mti in workspace.Application.MarkerTypes.Types)
                {
                    if (!string.IsNullOrEmpty(searchBox.Text))
                    {
                        if (mti.Properties.Label.ToLower().Contains(searchBox.Text.ToLower()) ||
                            mti.Type.ToString().ToLower().Contains(searchBox.Text.ToLower()))
                        {
                            Add(mti);
                        }
                    }
                    else
                    {
                        Add(mti);
                    }
                }
            }
            suspendCheckUpdate = false;
            lvTypes.ResumeLayout();
        }

        /// <summary>
        /// The row's Tag holds the marker type so that check events can map back to it. Rows whose
        /// type is already in selTypes start checked.
        /// </summary>
        private void Add(IMarkerTypeInfo markerType)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Text = markerType.Properties.Label;
            lvi.SubItems.Add(markerType.Type.ToString());
            lvi.Tag = markerType;
            if (selTypes.Contains(markerType))
            {
                lvi.Checked = true;
            }
            lvTypes.Items.Add(lvi);
        }


        /// <summary>
        /// Uses workspace without a null check, so it must run only after the Load handler's check.
        /// </summary>
        private void LoadDataBag()
        {
            if (dataBag.ValueExists(BuildInTableElmentsProperties.Invert, typeof(bool)))
                checkBoxInvert.Checked = (bool)dataBag[BuildInTableElmentsProperties.Invert];

            int sigCount;
            if (dataBag.ValueExists(BuildInTableElmentsProperties.NumberOfSignificantDigits, typeof(int)))
            {
                sigCount = (int)dataBag[BuildInTableElmentsProperties.NumberOfSignificantDigits];
                // Only counts from 11 to 1999 are shown, the same range the validator accepts. Any
                // other stored count leaves the box empty, as the constructor set it.
                if (sigCount > 10 && sigCount < 2000)
                    textBoxSignificantDigits.Text = sigCount.ToString();
            }

            if (dataBag.ValueExists(BuildInTableElmentsProperties.NewMin, typeof(double)))
            {
                double newv = (double)dataBag[BuildInTableElmentsProperties.NewMin];
                // Invariant formatting matches the invariant parsing in Apply, so a stored 1.5
                // shows as "1.5" in any culture and parses back to the same value.
                textBoxNewMin.Text = newv.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (dataBag.ValueExists(BuildInTableElmentsProperties.NewMax, typeof(double)))
            {
                double newv = (double)dataBag[BuildInTableElmentsProperties.NewMax];
                textBoxNewMax.Text = newv.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (dataBag.ValueExists(BuildInTableElmentsProperties.TypesCSV, typeof(string)))
            {
                string typeCsv = (string)dataBag[BuildInTableElmentsProperties.TypesCSV];
                // Entries that FindType can't resolve are dropped, so they disappear from the bag
                // on the next Apply.
                string[] typeCsvs = typeCsv.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string typeCs in typeCsvs)
                {
                    IMarkerTypeInfo mti = workspace.Application.MarkerTypes.FindType(MarkerType.Parse(typeCs));
                    if (mti != null)
                    {
                        selTypes.Add(mti);
                    }
                }
                // A rebuild is needed only when some type was restored, since only then do rows
                // need new checkmarks.
                if (selTypes.Count > 0)
                {
                    FilterTypes();
                }
            }
        }


        /// <summary>
        /// Cancelling keeps focus in the box until the text is an integer from 11 to 1999. For
        /// example, "12" passes, "10" and "2000" get the range message, and "abc" gets the
        /// invalid-number message.
        /// </summary>
        private void textBoxSignificantDigits_Validating(object sender, CancelEventArgs e)
        {
            int val;
            if (int.TryParse(textBoxSignificantDigits.Text, out val))
            {
                if (val > 10 && val < 2000)
                {
                    errpSignificantDigits.Clear();
                    return;
                }
                else
                {
                    errpSignificantDigits.SetError(textBoxSignificantDigits, string.Format("Please enter a number between {0} & {1}", 10, 2000));
                    e.Cancel = true;
                    return;
                }               
            }
            errpSignificantDigits.SetError(textBoxSignificantDigits, "Please enter a valid number");
            e.Cancel = true;
        }

        private void lvTypes_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!suspendCheckUpdate)
            {
                if (e.Item.Checked)
                {
                    // The Contains check keeps each type in selTypes once, even if its row is
                    // checked again after a rebuild.
                    if (!selTypes.Contains(e.Item.Tag as IMarkerTypeInfo))
                    {
                        selTypes.Add(e.Item.Tag as IMarkerTypeInfo);
                    }
                }
                else
                {
                    selTypes.Remove(e.Item.Tag as IMarkerTypeInfo);
                }               
                // Fires for both checking and unchecking, but only for user-driven changes outside
                // a rebuild.
                RaiseDataSourceChangedEvent();
            }
        }

        private void checkBoxInvert_CheckedChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void textBoxNewMin_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        private void textBoxSignificantDigits_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Keeps focus in the minimum box until its text parses as an invariant-culture number, and
        /// clears the message once it does.
        /// </summary>
        private void textBoxNewMin_Validating(object sender, CancelEventArgs e)
        {
            double newv = 0;
            if (Utilities.TryParseInvariant(textBoxNewMin.Text, ref newv))
            {
                errpSignificantDigits.Clear();
                return;
            }
            else
            {
                errpSignificantDigits.SetError(textBoxNewMin, "Please enter a valid number");
                e.Cancel = true;
                return;
            }

        }

        /// <summary>
        /// Applies the same rule to the maximum box: focus stays there until the text parses as an
        /// invariant-culture number.
        /// </summary>
        private void textBoxNewMax_Validating(object sender, CancelEventArgs e)
        {
            double newv = 0;
            if (Utilities.TryParseInvariant(textBoxNewMax.Text, ref newv))
            {
                errpSignificantDigits.Clear();
                return;
            }
            else
            {
                errpSignificantDigits.SetError(textBoxNewMax, "Please enter a valid number");
                e.Cancel = true;
                return;
            }

        }

        private void textBoxNewMax_TextChanged(object sender, EventArgs e)
        {
            RaiseDataSourceChangedEvent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the error provider, so disposing it here releases the error
            // provider as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

        }

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private NumericTextBox textBoxSignificantDigits;
        private Label label1;
        private Label label2;
        private ErrorProvider errpSignificantDigits;
        private NumericTextBox textBoxNewMin;
        private Label label3;
        private CheckBox checkBoxInvert;
        private SearchTextBox searchBox;
        private ListView lvTypes;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label4;
        private NumericTextBox textBoxNewMax;

        /// <summary>
        /// Builds the search box and the checkable two-column type list in one group box, and the
        /// digit, minimum, maximum and invert controls in a table layout in the other. It then
        /// wires the handlers above and applies the localized text and layout from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerValueSubReportEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.searchBox = new BraneRix.UI.Forms.SearchTextBox();
            this.lvTypes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBoxInvert = new System.Windows.Forms.CheckBox();
            this.textBoxNewMin = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSignificantDigits = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.errpSignificantDigits = new System.Windows.Forms.ErrorProvider(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxNewMax = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errpSignificantDigits)).BeginInit();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.searchBox);
            this.groupBox1.Controls.Add(this.lvTypes);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.searchBox, "searchBox");
            this.searchBox.BackColor = System.Drawing.Color.Transparent;
            this.searchBox.Name = "searchBox";
            this.searchBox.SearchTerm = string.Empty;
            this.searchBox.TextChanged += new System.EventHandler(this.searchBox_TextChanged);
            resources.ApplyResources(this.lvTypes, "lvTypes");
            this.lvTypes.CheckBoxes = true;
            this.lvTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvTypes.Name = "lvTypes";
            this.lvTypes.UseCompatibleStateImageBehavior = false;
            this.lvTypes.View = System.Windows.Forms.View.Details;
            this.lvTypes.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvTypes_ItemChecked);
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.checkBoxInvert, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxNewMin, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxSignificantDigits, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.textBoxNewMax, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            resources.ApplyResources(this.checkBoxInvert, "checkBoxInvert");
            this.tableLayoutPanel1.SetColumnSpan(this.checkBoxInvert, 2);
            this.checkBoxInvert.Name = "checkBoxInvert";
            this.checkBoxInvert.UseVisualStyleBackColor = true;
            this.checkBoxInvert.CheckedChanged += new System.EventHandler(this.checkBoxInvert_CheckedChanged);
            resources.ApplyResources(this.textBoxNewMin, "textBoxNewMin");
            this.textBoxNewMin.Name = "textBoxNewMin";
            this.textBoxNewMin.TextChanged += new System.EventHandler(this.textBoxNewMin_TextChanged);
            this.textBoxNewMin.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxNewMin_Validating);
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.textBoxSignificantDigits, "textBoxSignificantDigits");
            this.textBoxSignificantDigits.Name = "textBoxSignificantDigits";
            this.textBoxSignificantDigits.TextChanged += new System.EventHandler(this.textBoxSignificantDigits_TextChanged);
            this.textBoxSignificantDigits.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxSignificantDigits_Validating);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.errpSignificantDigits.ContainerControl = this;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            resources.ApplyResources(this.textBoxNewMax, "textBoxNewMax");
            this.textBoxNewMax.Name = "textBoxNewMax";
            this.textBoxNewMax.TextChanged += new System.EventHandler(this.textBoxNewMax_TextChanged);
            this.textBoxNewMax.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxNewMax_Validating);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "MarkerValueSubReportEditor";
            this.Load += new System.EventHandler(this.MarkerValueSubReportEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errpSignificantDigits)).EndInit();
            this.ResumeLayout(false);
        }

        public class Schema
        {
            public Schema() { }
        }
    }
}
