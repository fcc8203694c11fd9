/*
 * Shows the application's data locations as list rows with name, path and type columns, and lets
 * the user add, edit or remove rows through AddDataLocationDialog. InitializeSettings fills the
 * rows from _application.Settings.DataLocations, and OnApply rebuilds the whole DataLocation array
 * from those rows. The rows are the page's only working state, and the type column holding
 * Strings.Archive is the only record of the archive flag. In archive mode only archive locations
 * are listed, and the hidden non-archive ones are copied back from settings on apply so they are
 * kept.
 */
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Forms.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace BraneRix.UI.Forms.Settings
{
   public class DataLocationPage : SettingsPage
   {
      private readonly Lorvitor.ApplicationModel.IApplication _application;

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ListView _datalocationListView;
      private System.Windows.Forms.ColumnHeader _nameHeader;
      private System.Windows.Forms.ColumnHeader _locationHeader;
      private System.Windows.Forms.Button _addLocationButton;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Button _removeButton;
      private System.Windows.Forms.Button _editLocationButton;
      private System.Windows.Forms.ColumnHeader _typeHeader;
      private FlowLayoutPanel flowLayoutPanel1;

      /// <summary>
      /// InitializeComponent must run first because the layout lines below read the list view's
      /// bounds. The button panel is given the list's width and placed directly under it,
      /// right-aligned to the list's right edge.
      /// </summary>
      public DataLocationPage(Lorvitor.ApplicationModel.IApplication application, bool archiveMode)
      {
         InitializeComponent();
         Width = 484;
         this.flowLayoutPanel1.Width = this._datalocationListView.Width;
         this._application = application;
         this.ArchiveMode = archiveMode;
         this.flowLayoutPanel1.Top = this._datalocationListView.Bottom;
         this.flowLayoutPanel1.Left = this._datalocationListView.Right - this.flowLayoutPanel1.Width;

      }

      /// <summary>
      /// Set once, in the constructor. It decides which locations are listed and which are carried
      /// over on apply, and it is passed on to every AddDataLocationDialog.
      /// </summary>
      public bool ArchiveMode
      {
         get;
         private set;
      }

      public override System.Drawing.Image Image
      {
         get
         {
            return Images.Folders_32;
         }
      }

      public override string Heading
      {
         get 
         {
            return Strings.DataLocations;
         }
      }

      /// <summary>
      /// Does nothing without an application. Example: settings hold A (normal) and B (archive),
      /// and archive mode lists only B. Applying then yields [A, rows…], with carried entries
      /// first. Outside archive mode the result is just the rows.
      /// </summary>
      public override Task OnApply()
      {
         if( _application != null )
         {
            List<DataLocation> locationList = new List<DataLocation>();
            if( ArchiveMode )
            {
               // Add all non archive data locations
               locationList.AddRange( _application.Settings.DataLocations.Where( x=> !x.IsArchive ) );
            }

            foreach( ListViewItem item in _datalocationListView.Items )
            {
               DataLocation location = new DataLocation()
               {
                  Name = item.Text,
                  Location = item.SubItems[1].Text
               };

               // An empty type cell means a normal location; the match is case-insensitive.
               if( string.Equals( item.SubItems[2].Text, Strings.Archive, StringComparison.OrdinalIgnoreCase ) )
               {
                  location.IsArchive = true;
               }

               locationList.Add( location );
            }

            _application.Settings.DataLocations = locationList.ToArray();
         }

         return System.Threading.Tasks.Task.CompletedTask;
      }

      private void _addLocationButton_Click( object sender, EventArgs e )
      {
         using( AddDataLocationDialog dialog = new AddDataLocationDialog( ArchiveMode ) )
         {
            // Input is dropped unless both name and location are non-empty. Duplicates are not
            // checked.
            if( DialogResult.OK == dialog.ShowDialog( this ) && !string.IsNullOrEmpty( dialog.LocationName ) && !string.IsNullOrEmpty(dialog.DataLocation))
            {
               ListViewItem item = this._datalocationListView.Items.Add( dialog.LocationName );
               item.SubItems.Add( dialog.DataLocation );
               // The third sub-item is always added, even as an empty string, so that SubItems[2]
               // exists for OnApply and for editing.
               item.SubItems.Add( dialog.IsArchive ? Strings.Archive : string.Empty );
            }
         }
      }

      private void _removeButton_Click( object sender, EventArgs e )
      {
         // MultiSelect is off, so at most one row can be selected.
         if( _datalocationListView.SelectedItems.Count > 0 )
         {
            _datalocationListView.SelectedItems[ 0 ].Remove();
         }
      }

      private void _editLocationButton_Click( object sender, EventArgs e )
      {
         if( _datalocationListView.SelectedItems.Count > 0 )
         {
            ListViewItem item = _datalocationListView.SelectedItems[ 0 ];
            // The dialog is pre-filled from the row. Cancel or an empty field leaves the row
            // unchanged.
            using( AddDataLocationDialog dialog = new AddDataLocationDialog( ArchiveMode ) )
            {
               dialog.LocationName = item.Text;
               dialog.DataLocation = item.SubItems[ 1 ].Text;
               dialog.IsArchive = string.Equals( item.SubItems[ 2 ].Text, Strings.Archive, StringComparison.OrdinalIgnoreCase );

               if( DialogResult.OK == dialog.ShowDialog( this ) && !string.IsNullOrEmpty( dialog.LocationName ) && !string.IsNullOrEmpty( dialog.DataLocation ) )
               {
                  item.Text = dialog.LocationName;
                  item.SubItems[ 1 ].Text = dialog.DataLocation;
                  item.SubItems[ 2 ].Text = dialog.IsArchive ? Strings.Archive : string.Empty;
               }
            }
         }
      }

      protected override Task InitializeSettings()
      {
         if( _application == null )
            return System.Threading.Tasks.Task.CompletedTask;

         foreach( DataLocation location in _application.Settings.DataLocations )
         {
            // In archive mode, non-archive locations are skipped here and restored by OnApply.
            if( !ArchiveMode || location.IsArchive )
            {
               var item = _datalocationListView.Items.Add( location.Name );
               item.SubItems.Add( location.Location );

               string type = string.Empty;
               if( location.IsArchive )
               {
                  type = Strings.Archive;
               }
               item.SubItems.Add( type );
            }
         }

         return System.Threading.Tasks.Task.CompletedTask;
      }

      /// <summary>
      /// Runs on every selection change, so Edit and Remove are enabled only while a row is
      /// selected.
      /// </summary>
      private void UpdateButtons()
      {
         bool isSelection = _datalocationListView.SelectedItems.Count > 0;
         _editLocationButton.Enabled  = isSelection;
         _removeButton.Enabled = isSelection;
      }

      private void _datalocationListView_SelectedIndexChanged( object sender, EventArgs e )
      {
         UpdateButtons();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         if( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.UI.Forms.Settings.DataLocationPage));
         this._datalocationListView = new System.Windows.Forms.ListView();
         this._nameHeader = new System.Windows.Forms.ColumnHeader();
         this._locationHeader = new System.Windows.Forms.ColumnHeader();
         this._typeHeader = new System.Windows.Forms.ColumnHeader();
         this._addLocationButton = new System.Windows.Forms.Button();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.label1 = new System.Windows.Forms.Label();
         this._removeButton = new System.Windows.Forms.Button();
         this._editLocationButton = new System.Windows.Forms.Button();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // _datalocationListView
         // 
         resources.ApplyResources(this._datalocationListView, "_datalocationListView");
         this._datalocationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._locationHeader,
            this._typeHeader});
         this._datalocationListView.FullRowSelect = true;
         this._datalocationListView.GridLines = true;
         this._datalocationListView.HideSelection = false;
         this._datalocationListView.MultiSelect = false;
         this._datalocationListView.Name = "_datalocationListView";
         this._datalocationListView.UseCompatibleStateImageBehavior = false;
         this._datalocationListView.View = System.Windows.Forms.View.Details;
         this._datalocationListView.SelectedIndexChanged += new System.EventHandler(this._datalocationListView_SelectedIndexChanged);
         // 
         // _nameHeader
         // 
         resources.ApplyResources(this._nameHeader, "_nameHeader");
         // 
         // _locationHeader
         // 
         resources.ApplyResources(this._locationHeader, "_locationHeader");
         // 
         // _typeHeader
         // 
         resources.ApplyResources(this._typeHeader, "_typeHeader");
         // 
         // _addLocationButton
         // 
         resources.ApplyResources(this._addLocationButton, "_addLocationButton");
         this._addLocationButton.Name = "_addLocationButton";
         this._addLocationButton.UseVisualStyleBackColor = true;
         this._addLocationButton.Click += new System.EventHandler(this._addLocationButton_Click);
         // 
         // pictureBox1
         // 
         resources.ApplyResources(this.pictureBox1, "pictureBox1");
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.TabStop = false;
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // _removeButton
         // 
         resources.ApplyResources(this._removeButton, "_removeButton");
         this._removeButton.Name = "_removeButton";
         this._removeButton.UseVisualStyleBackColor = true;
         this._removeButton.Click += new System.EventHandler(this._removeButton_Click);
         // 
         // _editLocationButton
         // 
         resources.ApplyResources(this._editLocationButton, "_editLocationButton");
         this._editLocationButton.Name = "_editLocationButton";
         this._editLocationButton.UseVisualStyleBackColor = true;
         this._editLocationButton.Click += new System.EventHandler(this._editLocationButton_Click);
         // 
         // flowLayoutPanel1
         // 
         this.flowLayoutPanel1.Controls.Add(this._removeButton);
         this.flowLayoutPanel1.Controls.Add(this._editLocationButton);
         this.flowLayoutPanel1.Controls.Add(this._addLocationButton);
         resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         // 
         // DataLocationPage
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.flowLayoutPanel1);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.pictureBox1);
         this.Controls.Add(this._datalocationListView);
         this.Name = "DataLocationPage";
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion



   }
}
