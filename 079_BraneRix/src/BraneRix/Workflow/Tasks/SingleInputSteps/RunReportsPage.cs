/*
 * Wizard page that lists sheet plugins and templates in a details list, split into "Reports" and
 * "Templates" groups, with Open, Print, Export and Run buttons. Each list item carries either an
 * ISheetPlugin or an ISheetTemplate in its Tag. The Print and Export handlers walk the selected
 * items and branch on that type. Each turns an item into a sheet through ContinueCreateSheet,
 * passing the plugin ID or the template ID as text. The list's double-click and the Open button
 * share one path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.Data;
using BraneRix.UI.Forms;
using ISheetPlugin = Lorvitor.ApplicationModel.ISheetPlugin;
using AppSheet = Lorvitor.ApplicationModel.AppSheet;

namespace BraneRix.Workflow.Tasks.SingleInputSteps
{
	[WorkflowWizard("Workflow.RunReports")]
	public class RunReportsPage : UserControl, IWorkflowWizardPage
	{
		System.ComponentModel.IContainer components = null;
		ListViewX m_plugins;
		Label m_pluginsCaption;
		ColumnHeader m_nameColumn;
		ColumnHeader m_statusColumn;
		Button m_open;
		Button m_run;
		Button m_print;
		Button m_export;
		ImageList m_images;
		Label m_hint;
		ColumnHeader m_descriptionColumn;

		public RunReportsPage()
		{
			InitializeComponent();

			// Each group uses the same string as its key and its header.
			m_plugins.Groups.Add("Reports", "Reports");
			m_plugins.Groups.Add("Templates", "Templates");
		}

		public string Title
		{
			get
			{
				return "Run Sheets";
			}
		}

		public string Description
		{
			get
			{
				return LabelStrings.TabHelp_Reports();
			}
		}

		public Image Image
		{
			get
			{
				return AssetResources.RunningReports();
			}
		}

		void PrintSelectedPlugin()
		{
		}

		public WorkflowTask Step
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		void m_plugins_DoubleClick(object sender, EventArgs e)
		{
			PrintSelectedPlugin();
		}

		void m_run_Click(object sender, EventArgs e)
		{
			PrintSelectedPlugin();
		}

		void m_plugins_Click(object sender, EventArgs e)
		{
			UpdateSelection();
		}

		void UpdateSelection()
		{
		}

		ISheet ContinueCreateSheet(string pluginID)
		{
			return null;
		}

		void OpenSelectedPlugin()
		{
		}

		/// <summary>
		/// InitializeComponent wires this to the Open button, not the Print button. A mouse
		/// double-click on the list reaches OpenSelectedPlugin the same way.
		/// </summary>
		void m_print_Click(object sender, EventArgs e)
		{
			OpenSelectedPlugin();
		}

		void m_plugins_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		void m_plugins_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			OpenSelectedPlugin();
		}

		/// <summary>
		/// Print button handler. For a plugin item, a null or non-AppSheet result moves on to the
		/// next selected item. The first plugin that yields a sheet is printed and ends the loop. A
		/// template item prints only if its sheet implements IPrintableSheet, and the loop then
		/// continues, so several templates can print in one click.
		/// </summary>
		void m_print_Click_1(object sender, EventArgs e)
		{
			foreach (ListViewItem item in m_plugins.SelectedItems)
			{
				ISheetPlugin plugin = item.Tag as ISheetPlugin;
				if (plugin != null)
				{
					AppSheet sheet = ContinueCreateSheet(plugin.ID) as AppSheet;
					if (sheet == null)
						continue;

					if (sheet != null)
						((IPrintableSheet)sheet).Print();

					break;
				}

				ISheetTemplate template = item.Tag as ISheetTemplate;
				if (template != null)
				{
					AppSheet sheet = ContinueCreateSheet(template.ID.ToString()) as AppSheet;
					if (sheet is IPrintableSheet)
						((IPrintableSheet)sheet).Print();
				}
			}
		}

		/// <summary>
		/// Walks the selection the same way as printing. The first plugin whose sheet implements
		/// IPrintableSheet stops the loop, while each selected template only has its sheet created.
		/// </summary>
		void m_export_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in m_plugins.SelectedItems)
			{
				ISheetPlugin plugin = item.Tag as ISheetPlugin;
				if (plugin != null)
				{
					IPrintableSheet sheet = ContinueCreateSheet(plugin.ID) as IPrintableSheet;
					if (sheet == null)
						continue;

					break;
				}

				ISheetTemplate template = item.Tag as ISheetTemplate;
				if (template != null)
				{
					ContinueCreateSheet(template.ID.ToString());
				}
			}
		}

		void m_run_Click_1(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// The Open, Print and Export buttons start disabled. The list is owner-drawn, and its
		/// small icons come from the form's resource stream.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunReportsPage));
			this.m_plugins = new ListViewX();
			this.m_nameColumn = new ColumnHeader();
			this.m_statusColumn = new ColumnHeader();
			this.m_descriptionColumn = new ColumnHeader();
			this.m_images = new ImageList(this.components);
			this.m_pluginsCaption = new Label();
			this.m_open = new Button();
			this.m_run = new Button();
			this.m_print = new Button();
			this.m_export = new Button();
			this.m_hint = new Label();
			this.SuspendLayout();

			this.m_plugins.Columns.AddRange(new ColumnHeader[] {
				this.m_nameColumn,
				this.m_statusColumn,
				this.m_descriptionColumn});
			this.m_plugins.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_plugins.FullRowSelect = true;
			this.m_plugins.HideSelection = false;
			this.m_plugins.Location = new Point(27, 47);
			this.m_plugins.Margin = new Padding(4);
			this.m_plugins.Name = StringTable.Get(2104470430);
			this.m_plugins.OwnerDraw = true;
			this.m_plugins.Size = new Size(591, 319);
			this.m_plugins.SmallImageList = this.m_images;
			this.m_plugins.TabIndex = 0;
			this.m_plugins.UseCompatibleStateImageBehavior = false;
			this.m_plugins.View = View.Details;
			this.m_plugins.MouseDoubleClick += new MouseEventHandler(m_plugins_MouseDoubleClick);
			this.m_plugins.SelectedIndexChanged += new EventHandler(m_plugins_SelectedIndexChanged);

			this.m_nameColumn.Text = StringTable.Get(2104470439);
			this.m_nameColumn.Width = 148;

			this.m_statusColumn.Text = StringTable.Get(2104470075);
			this.m_statusColumn.Width = 154;

			this.m_descriptionColumn.Text = StringTable.Get(2104470458);
			this.m_descriptionColumn.Width = 285;

			this.m_images.ImageStream = ((ImageListStreamer)(resources.GetObject(StringTable.Get(2104470351))));
			this.m_images.TransparentColor = Color.Transparent;
			this.m_images.Images.SetKeyName(0, StringTable.Get(2104470354));
			this.m_images.Images.SetKeyName(1, StringTable.Get(2104470386));

			this.m_pluginsCaption.AutoSize = true;
			this.m_pluginsCaption.Font = new Font(StringTable.Get(2104460139), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.m_pluginsCaption.Location = new Point(24, 27);
			this.m_pluginsCaption.Margin = new Padding(4, 0, 4, 0);
			this.m_pluginsCaption.Name = StringTable.Get(2104460926);
			this.m_pluginsCaption.Size = new Size(151, 16);
			this.m_pluginsCaption.TabIndex = 1;
			this.m_pluginsCaption.Text = StringTable.Get(2104470290);

			this.m_open.Enabled = false;
			this.m_open.Font = new Font(StringTable.Get(2104460139), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_open.Location = new Point(635, 47);
			this.m_open.Margin = new Padding(4);
			this.m_open.Name = StringTable.Get(2104470326);
			this.m_open.Size = new Size(100, 24);
			this.m_open.TabIndex = 2;
			this.m_open.Text = StringTable.Get(2104469724);
			this.m_open.UseVisualStyleBackColor = true;
			this.m_open.Click += new EventHandler(m_print_Click);

			this.m_run.Font = new Font(StringTable.Get(2104460139), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_run.Location = new Point(494, 370);
			this.m_run.Margin = new Padding(4);
			this.m_run.Name = StringTable.Get(2104469741);
			this.m_run.Size = new Size(124, 24);
			this.m_run.TabIndex = 2;
			this.m_run.Text = StringTable.Get(2104469751);
			this.m_run.UseVisualStyleBackColor = true;
			this.m_run.Click += new EventHandler(m_run_Click_1);

			this.m_print.Enabled = false;
			this.m_print.Font = new Font(StringTable.Get(2104460139), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_print.Location = new Point(635, 79);
			this.m_print.Margin = new Padding(4);
			this.m_print.Name = StringTable.Get(2104469662);
			this.m_print.Size = new Size(100, 24);
			this.m_print.TabIndex = 2;
			this.m_print.Text = StringTable.Get(2104469665);
			this.m_print.UseVisualStyleBackColor = true;
			this.m_print.Click += new EventHandler(m_print_Click_1);

			this.m_export.Enabled = false;
			this.m_export.Font = new Font(StringTable.Get(2104460139), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.m_export.Location = new Point(635, 111);
			this.m_export.Margin = new Padding(4);
			this.m_export.Name = StringTable.Get(2104469685);
			this.m_export.Size = new Size(100, 24);
			this.m_export.TabIndex = 2;
			this.m_export.Text = StringTable.Get(2104464067);
			this.m_export.UseVisualStyleBackColor = true;
			this.m_export.Click += new EventHandler(m_export_Click);

			this.m_hint.AutoSize = true;
			this.m_hint.Location = new Point(24, 374);
			this.m_hint.Name = StringTable.Get(2104460261);
			this.m_hint.Size = new Size(381, 16);
			this.m_hint.TabIndex = 3;
			this.m_hint.Text = StringTable.Get(2104469599);

			this.AutoScaleDimensions = new SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(249, 249, 249);
			this.Controls.Add(this.m_hint);
			this.Controls.Add(this.m_run);
			this.Controls.Add(this.m_export);
			this.Controls.Add(this.m_print);
			this.Controls.Add(this.m_open);
			this.Controls.Add(this.m_pluginsCaption);
			this.Controls.Add(this.m_plugins);
			this.Font = new Font(StringTable.Get(2104471136), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new Padding(4);
			this.Name = StringTable.Get(2104469530);
			this.Size = new Size(968, 438);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
