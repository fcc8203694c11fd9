/*
 * Lets the user choose which table elements to export by ticking them in a checked list box. The
 * constructor sets the localized texts and stores the elements and the names to pre-select. The
 * list box stays empty until the form's Load event fills it and ticks the matching names. After
 * the dialog closes, GetTableElements reads the ticked names back.
 */
using System;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.GDTInterface;
using BraneRix.UI;

namespace BraneRix.GDTInterface
{
	public class GDTSelectTableElementsDialog : Form
	{
        private GDTTableElement[] _tableElements;
        private System.ComponentModel.IContainer components;
        private Button _cancelButton;
        private Button _okButton;
        private Label _selectElementsToExportlabel;
        private CheckedListBox _tableElementsListBox;
        /// <summary>
        /// Names given to the constructor; they are used only at load time to decide which items
        /// start out ticked.
        /// </summary>
        private List<string> _selectedElements = new List<string>();

        /// <summary>
        /// A null selectedElements makes AddRange throw.
        /// </summary>
        internal GDTSelectTableElementsDialog(GDTTableElement[] tableElements, string[] selectedElements)
        {
            InitializeComponent();

            this.Text = Lorvitor.CommonStrings.Strings.GDT_SelectTableElements;
            _selectElementsToExportlabel.Text = Lorvitor.CommonStrings.Strings.GDT_SelectElementsToExport;
            _okButton.Text = Lorvitor.CommonStrings.Strings.OK;
            _cancelButton.Text = Lorvitor.CommonStrings.Strings.Cancel;

            _tableElements = tableElements;

            _selectedElements.AddRange(selectedElements);
        }

        /// <summary>
        /// Walks the items in list order and collects the Name of each ticked element, so the
        /// result keeps the order of the table elements. If Load never ran, the list is empty and
        /// an empty array comes back.
        /// </summary>
        internal string[] GetTableElements()
        {
            List<string> selectedElements = new List<string>();

            for (int i=0;i< _tableElementsListBox.Items.Count;i++)
            {
                object item = _tableElementsListBox.Items[i];

                if (item != null && item is GDTTableElement)
                {
                    if (_tableElementsListBox.GetItemChecked(i))
                    {
                        GDTTableElement element = item as GDTTableElement;

                        selectedElements.Add(element.Name);
                    }
                }
            }

            return selectedElements.ToArray();
        }

        /// <summary>
        /// Matching is by name, so every element whose name was passed in starts out ticked,
        /// duplicates included. Each item shows its ToString text.
        /// </summary>
        private void GDTSelectTableElementsDialog_Load(object sender, EventArgs e)
        {
            foreach (GDTTableElement element in _tableElements)
            {
                int index = _tableElementsListBox.Items.Add(element);

                if (_selectedElements.Contains(element.Name))
                {
                    _tableElementsListBox.SetItemChecked(index, true);
                }
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _cancelButton = new Button();
            _okButton = new Button();
            _selectElementsToExportlabel = new Label();
            _tableElementsListBox = new CheckedListBox();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new System.Drawing.Point(252, 275);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new System.Drawing.Size(75, 23);
            _cancelButton.TabIndex = 0;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Location = new System.Drawing.Point(171, 275);
            _okButton.Name = "_okButton";
            _okButton.Size = new System.Drawing.Size(75, 23);
            _okButton.TabIndex = 1;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            // 
            // _selectElementsToExportlabel
            // 
            _selectElementsToExportlabel.AutoSize = true;
            _selectElementsToExportlabel.Location = new System.Drawing.Point(9, 13);
            _selectElementsToExportlabel.Name = "_selectElementsToExportlabel";
            _selectElementsToExportlabel.Size = new System.Drawing.Size(131, 13);
            _selectElementsToExportlabel.TabIndex = 2;
            _selectElementsToExportlabel.Text = "Select Elements to Export:";
            _selectElementsToExportlabel.Click += new EventHandler(label1_Click);
            // 
            // _tableElementsListBox
            // 
            _tableElementsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tableElementsListBox.FormattingEnabled = true;
            _tableElementsListBox.IntegralHeight = false;
            _tableElementsListBox.Location = new System.Drawing.Point(12, 29);
            _tableElementsListBox.Name = "_tableElementsListBox";
            _tableElementsListBox.Size = new System.Drawing.Size(315, 240);
            _tableElementsListBox.TabIndex = 3;
            // 
            // GDTSelectTableElementsDialog
            // 
            this.AcceptButton = _okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = _cancelButton;
            this.ClientSize = new System.Drawing.Size(339, 310);
            this.Controls.Add(_tableElementsListBox);
            this.Controls.Add(_selectElementsToExportlabel);
            this.Controls.Add(_okButton);
            this.Controls.Add(_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GDTSelectTableElementsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Table Elements";
            this.Load += new EventHandler(GDTSelectTableElementsDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
