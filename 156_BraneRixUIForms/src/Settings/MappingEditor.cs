/*
 * Edits signal and marker mappings per file-format category, plus the automatic-aliasing option.
 * The combo box lists file-format plugins. Selecting one loads that category's mappings once into
 * _categories as MappingInfo change trackers and shows them in the list view, grouped as user or
 * default. Add, edit and delete change only these trackers and the rows. OnApply then sends new,
 * changed and deleted non-default items to the application's Mappings and saves. OnCancel reloads
 * Mappings from its store if any tracker visited is not clean.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using BraneRix.UI.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
   /// <summary>
   /// Wraps a MappingItem in change tracking. The parameterless constructor creates a fresh item
   /// with status New, and the other constructor tracks an existing item.
   /// </summary>
   internal sealed class MappingInfo : ChangeTrackingObject<MappingItem>
   {
      public MappingInfo() : base(new MappingItem(), ObjectChangeStatus.New )
      {
      }

      public MappingInfo(MappingItem mapping) : base(mapping)
      {
      }

      public MappingItem Mapping { get { return TrackedObject; } }
   }

   public class MappingEditor : SettingsPage
   {
      private readonly IWorkspace _workspace;
      private readonly SettingsProperties _applicationSettingsProperties;
      /// <summary>
      /// Keyed by the scanner's FileType and filled the first time a category is selected. Deleted
      /// trackers stay in their list, flagged, until apply; new ones are removed outright.
      /// </summary>
      private readonly Dictionary<string, List < MappingInfo >> _categories;

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label categoryLabel;
      private System.Windows.Forms.ComboBox _categoryComboBox;
      private System.Windows.Forms.ListView _mappingsListView;
      private System.Windows.Forms.ColumnHeader _typeColumnHeader;
      private System.Windows.Forms.ColumnHeader _oldTypeHeader;
      private System.Windows.Forms.ColumnHeader _newTypeHeader;
      private System.Windows.Forms.Button _deleteButton;
      private System.Windows.Forms.Button _editButton;
      private System.Windows.Forms.Button _signalMappingButton;
      private System.Windows.Forms.Button _markerMappingButton;
      private System.Windows.Forms.FlowLayoutPanel buttonPanel;
      private System.Windows.Forms.ColumnHeader NewLabelColumn;
      private System.Windows.Forms.Panel mappingsPanel;
      private System.Windows.Forms.Panel optionsPanel;
      private BraneRix.UI.Forms.Controls.LabelWithUnderline mappingsLabel;
      private System.Windows.Forms.CheckBox _automaticAliasingCheckbox;
      private BraneRix.UI.Forms.Controls.LabelWithUnderline mappingOptionLabel;

      public MappingEditor( IWorkspace workspace, SettingsProperties applicationSettingsProperties )
      {
         InitializeComponent();

         _categories = new Dictionary<string, List<MappingInfo>>();
         _workspace = workspace;
         _applicationSettingsProperties = applicationSettingsProperties;

         // The keys "user" and "default" are the names that GetGroup looks up.
         _mappingsListView.Groups.Add( new ListViewGroup( "user", Strings.User ) );
         _mappingsListView.Groups.Add( new ListViewGroup( "default", Strings.Default ) );
      }

      /// <summary>
      /// One reload covers every category, so the loop stops at the first category with a tracker
      /// that is not clean.
      /// </summary>
      public override void OnCancel()
      {
         foreach( var mapping in _categories )
         {
            if( mapping.Value.Any( mappingInfo => mappingInfo.IsClean == false ) )
            {
               // Reload mappings from original data
               _workspace.Application.Mappings.Load();
               break;
            }
         }
      }

      public override Task OnApply()
      {
         if (_workspace != null)
         {
            _applicationSettingsProperties.GetControlValue( "ApplyAliasingAutomatically", _automaticAliasingCheckbox, false );
            Constants.Settings.ApplyAliasingAutomatically = this._automaticAliasingCheckbox.Checked;

            // Only categories opened in this session are in the dictionary, and empty lists are
            // skipped, so an untouched or empty category is never created.
            foreach (var mapping in _categories)
            {
                  if( mapping.Value.Count > 0 )
                  {
                     IMappingCategory category = _workspace.Application.Mappings.FindCategory( mapping.Key );
                     if( category == null )
                     {
                        // No mappings have been added to this category yet so let's create it.
                        category = _workspace.Application.Mappings.AddCategory( mapping.Key );
                     }

                     foreach( MappingInfo mappingInfo in mapping.Value )
                     {
                        MappingItem item = mappingInfo.TrackedObject;

                        // Don't add default mappings.
                        if( item.IsDefault == false )
                        {
                           if( mappingInfo.IsNew )
                           {
                              category.AddMapping( item );
                           }
                           else if( mappingInfo.IsChanged )
                           {
                              category.EditMapping( item );
                           }
                           else if( mappingInfo.IsDeleted )
                           {
                              category.RemoveMapping( item );
                           }
                        }
                     }
                  }
            }

            // Runs on every apply with a workspace, even when nothing changed.
            _workspace.Application.Mappings.Save();
         }

         return System.Threading.Tasks.Task.CompletedTask;
      }

      public override Image Image
      {
         get { return Images.MarkerSignalOverlay; }
      }

      public override string Heading
      {
         get { return Strings.SignalEventMapping; }
      }

      private void _categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Clears the rows first. If the selection is not an ICreateScanner, the list simply stays
         // empty.
         _mappingsListView.Items.Clear();

         if ((null != _workspace) && (null != _categoryComboBox.SelectedItem))
         {
            ICreateScanner scanner = _categoryComboBox.SelectedItem as ICreateScanner;
            if (null != scanner)
            {
               List<MappingInfo> list = null;
               // Trackers are built only on the first visit, from the category's mappings or as an
               // empty list if the category is missing. Later visits reuse the cached list, so
               // pending edits survive a category switch.
               if (!_categories.ContainsKey(scanner.FileType))
               {
                  list = new List<MappingInfo>();
                  _categories.Add( scanner.FileType, list );

                  IMappingCategory category = _workspace.Application.Mappings.FindCategory( scanner.FileType );
                  if( category != null )
                  {
                     foreach( MappingItem mapping in category.Mappings )
                     {
                        list.Add( new MappingInfo( mapping ) );
                     }
                  }
               }
               list = _categories[scanner.FileType];
               if (list.Count > 0)
               {
                  foreach (MappingInfo mapping in list)
                  {
                     AddMappingToListView(mapping);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Deleted trackers are hidden. The sub-items follow the column order: source, destination,
      /// label, mapping type. Tag keeps the tracker for the edit and delete handlers.
      /// </summary>
      private void AddMappingToListView(MappingInfo info)
      {
         if (null != info && !info.IsDeleted )
         {
            ListViewItem item = new ListViewItem(info.Mapping.SourceType);
            item.SubItems.Add(info.Mapping.DestinationType);
            item.SubItems.Add( info.Mapping.Label );
            item.SubItems.Add(info.Mapping.MappingType.ToString());
            item.Tag = info;
            item.Group = GetGroup(info.Mapping.IsDefault);
            this.UpdateListItem(item, info);

            _mappingsListView.Items.Add(item);
         }
      }

      private ListViewGroup GetGroup( bool isDefault )
      {
         if( !isDefault )
         {
            return ( _mappingsListView.Groups[ "user" ] );
         }

         return ( _mappingsListView.Groups[ "default" ] );
      }

      private void _mappingsListView_SelectedIndexChanged( object sender, EventArgs e )
      {
         UpdateControls();
      }

      /// <summary>
      /// Edit and Delete are enabled only for a selected user mapping; default mappings are
      /// read-only. If the row's Tag is not a MappingInfo, the buttons stay enabled.
      /// </summary>
      private void UpdateControls()
      {
         bool enabled = ( this._mappingsListView.SelectedItems.Count > 0 );
         if( enabled )
         {
            MappingInfo mappingInfo = this._mappingsListView.SelectedItems[0].Tag as MappingInfo;
            if (mappingInfo != null)
            {
               enabled = ! mappingInfo.Mapping.IsDefault;
            }
         }

         this._deleteButton.Enabled = enabled;
         this._editButton.Enabled = enabled;
      }

      /// <summary>
      /// Creates a New signal tracker and opens the dialog in add mode. After OK it is added only
      /// if the active category is already cached in _categories; otherwise it is discarded.
      /// </summary>
      private void _addNewButton_Click( object sender, EventArgs e )
      {
          MappingInfo info = new MappingInfo();
         info.Mapping.MappingType = MappingType.Signal;

         bool unitSupported = DoesSupportUnitMapping();

         using( AddEditSignalMapping dialog = new AddEditSignalMapping( _workspace, info, false, unitSupported ) )
         {
            if( DialogResult.OK == dialog.ShowDialog( this ) )
            {
               // add to dif list
               if( AddToActiceCategory( info ) )
               {
                  AddMappingToListView( info );
               }
            }
         }
      }

      private bool DoesSupportUnitMapping()
      {
         // Get File Format Plugin
         Lorvitor.ComponentModel.FileFormatPlugin plugin = _categoryComboBox.SelectedItem as Lorvitor.ComponentModel.FileFormatPlugin;
         // Returns false when nothing is selected or the selection is not a FileFormatPlugin.
         return ( plugin?.SupportsUnitMapping ?? false );
      }

      /// <summary>
      /// Returns false on no selection, a non-scanner item, an empty FileType, or a category not
      /// yet cached; only on true does the caller show the new row.
      /// </summary>
      private bool AddToActiceCategory( MappingInfo mapping )
      {
         if (null != _categoryComboBox.SelectedItem)
         {
            ICreateScanner scanner = _categoryComboBox.SelectedItem as ICreateScanner;
            if (null != scanner)
            {
               string type = scanner.FileType;
               if( !string.IsNullOrEmpty( type ) && _categories.ContainsKey( type ) )
               {
                  _categories[ type ].Add( mapping );
                  return ( true );
               }
            }
         }

         return ( false );
      }

      /// <summary>
      /// The dialog is chosen by MappingType: Marker gets the marker dialog and any other type gets
      /// the signal dialog.
      /// </summary>
      private void _editButton_Click( object sender, EventArgs e )
      {
         if (this._mappingsListView.SelectedItems.Count > 0)
         {
            MappingInfo mappingInfo = this._mappingsListView.SelectedItems[ 0 ].Tag as MappingInfo;
            if (mappingInfo != null)
            {
               if( MappingType.Marker == mappingInfo.Mapping.MappingType )
               {
                  using( AddEditMarkerMapping dialog = new AddEditMarkerMapping( _workspace, mappingInfo, true ) )
                  {
                     // The status is saved before the dialog opens and restored on Cancel, so a
                     // cancelled edit does not leave the tracker marked as changed.
                     ObjectChangeStatus previousStatus = mappingInfo.ChangeStatus;
                     DialogResult result = dialog.ShowDialog( this );
                     if( DialogResult.OK == result )
                     {
                        UpdateListItem( this._mappingsListView.SelectedItems[ 0 ], mappingInfo );
                     }
                     else
                     {
                        // Editing but clicked Cancel. Revert back to pristene state!
                        mappingInfo.ChangeStatus = previousStatus;
                     }
                  }
               }
               else
               {
                  using( AddEditSignalMapping dialog = new AddEditSignalMapping( _workspace, mappingInfo, true, DoesSupportUnitMapping() ) )
                  {
                     ObjectChangeStatus previousStatus = mappingInfo.ChangeStatus;
                     DialogResult result = dialog.ShowDialog( this );
                     if( DialogResult.OK == result )
                     {
                        UpdateListItem( this._mappingsListView.SelectedItems[ 0 ], mappingInfo );
                     }
                     else
                     {
                        // Editing but clicked Cancel. Revert back to pristene state!
                        mappingInfo.ChangeStatus = previousStatus;
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Refreshes only the destination and label cells; the source and type cells keep their
      /// values from AddMappingToListView. Colour shows status: blue for new, dark green for
      /// changed, the normal text colour otherwise.
      /// </summary>
      private void UpdateListItem( ListViewItem listViewItem, MappingInfo mapping )
      {
         if( null != listViewItem && null != mapping )
         {
            listViewItem.SubItems[ 1 ].Text = mapping.Mapping.DestinationType;
            listViewItem.SubItems[ 2 ].Text = mapping.Mapping.Label;
            if( mapping.IsNew )
               listViewItem.ForeColor = Color.Blue;
            else if( mapping.IsChanged )
               listViewItem.ForeColor = Color.DarkGreen;
            else
               listViewItem.ForeColor = SystemColors.ControlText;
         }
      }

      private void _deleteButton_Click( object sender, EventArgs e )
      {
         if (this._mappingsListView.SelectedItems.Count > 0 )
         {
            // remove from active dictionary
            if( RemoveFromActiveCategory( this._mappingsListView.SelectedItems[ 0 ].Tag as MappingInfo ) )
            {
               this._mappingsListView.SelectedItems[ 0 ].Remove();
            }
         }
      }

      /// <summary>
      /// A New tracker was never saved, so it is dropped from the list and OnApply never sees it.
      /// Any other tracker is marked deleted so that OnApply calls RemoveMapping. A null or foreign
      /// Tag is not in the list, so the result is false.
      /// </summary>
      private bool RemoveFromActiveCategory( MappingInfo mappingInfo )
      {
         if (null != _categoryComboBox.SelectedItem)
         {
            ICreateScanner scanner = _categoryComboBox.SelectedItem as ICreateScanner;
            if (null != scanner)
            {
               string type = scanner.FileType;
               if( !string.IsNullOrEmpty( type ) && _categories.ContainsKey( type ) )
               {
                  List < MappingInfo > categoryList = _categories[ type ];
                  if( categoryList.Contains( mappingInfo ) )
                  {
                     if( mappingInfo.IsNew )
                     {
                        categoryList.Remove( mappingInfo );
                     }
                     else
                     {
                        mappingInfo.SetDeleted();
                     }
                     return ( true );
                  }

                  return ( false );
               }
            }
         }

         return ( false );
      }

      /// <summary>
      /// Same flow as adding a signal mapping, with the marker dialog and no unit-mapping flag.
      /// </summary>
      private void _markerMappingButton_Click( object sender, EventArgs e )
      {
         MappingInfo mappingInfo = new MappingInfo();
         mappingInfo.Mapping.MappingType = MappingType.Marker;

         using( AddEditMarkerMapping dialog = new AddEditMarkerMapping( _workspace, mappingInfo, false ) )
         {
            if( DialogResult.OK == dialog.ShowDialog( this ) )
            {
               if( AddToActiceCategory( mappingInfo ) )
               {
                  AddMappingToListView( mappingInfo );
               }
            }
         }
      }

      /// <summary>
      /// Fills the checkbox from the stored setting and adds every file-format plugin to the combo
      /// box. Setting index 0 raises SelectedIndexChanged, which loads and shows the first
      /// category.
      /// </summary>
      protected override System.Threading.Tasks.Task InitializeSettings()
      {
         if (_workspace != null)
         {
            _applicationSettingsProperties.SetControlValue( "ApplyAliasingAutomatically", true, this._automaticAliasingCheckbox, false );

            foreach( IPlugin plugin in _workspace.Application.Plugins.FindByType( PluginType.FileFormat ) )
            {
               _categoryComboBox.Items.Add( plugin );
            }

            if( _categoryComboBox.Items.Count > 0 )
            {
               _categoryComboBox.SelectedIndex = 0;
            }

         }

         return System.Threading.Tasks.Task.CompletedTask;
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BraneRix.UI.Forms.Settings.MappingEditor));
         this.categoryLabel = new System.Windows.Forms.Label();
         this._categoryComboBox = new System.Windows.Forms.ComboBox();
         this._mappingsListView = new System.Windows.Forms.ListView();
         this._oldTypeHeader = new System.Windows.Forms.ColumnHeader();
         this._newTypeHeader = new System.Windows.Forms.ColumnHeader();
         this.NewLabelColumn = new System.Windows.Forms.ColumnHeader();
         this._typeColumnHeader = new System.Windows.Forms.ColumnHeader();
         this._deleteButton = new System.Windows.Forms.Button();
         this._editButton = new System.Windows.Forms.Button();
         this._signalMappingButton = new System.Windows.Forms.Button();
         this._markerMappingButton = new System.Windows.Forms.Button();
         this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
         this.mappingsPanel = new System.Windows.Forms.Panel();
         this.mappingsLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
         this.optionsPanel = new System.Windows.Forms.Panel();
         this._automaticAliasingCheckbox = new System.Windows.Forms.CheckBox();
         this.mappingOptionLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
         this.buttonPanel.SuspendLayout();
         this.mappingsPanel.SuspendLayout();
         this.optionsPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // categoryLabel
         // 
         resources.ApplyResources(this.categoryLabel, "categoryLabel");
         this.categoryLabel.Name = "categoryLabel";
         // 
         // _categoryComboBox
         // 
         this._categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._categoryComboBox.FormattingEnabled = true;
         resources.ApplyResources(this._categoryComboBox, "_categoryComboBox");
         this._categoryComboBox.Name = "_categoryComboBox";
         this._categoryComboBox.SelectedIndexChanged += new System.EventHandler(this._categoryComboBox_SelectedIndexChanged);
         // 
         // _mappingsListView
         // 
         resources.ApplyResources(this._mappingsListView, "_mappingsListView");
         this._mappingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._oldTypeHeader,
            this._newTypeHeader,
            this.NewLabelColumn,
            this._typeColumnHeader});
         this._mappingsListView.FullRowSelect = true;
         this._mappingsListView.GridLines = true;
         this._mappingsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this._mappingsListView.HideSelection = false;
         this._mappingsListView.MultiSelect = false;
         this._mappingsListView.Name = "_mappingsListView";
         this._mappingsListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
         this._mappingsListView.UseCompatibleStateImageBehavior = false;
         this._mappingsListView.View = System.Windows.Forms.View.Details;
         this._mappingsListView.SelectedIndexChanged += new System.EventHandler(this._mappingsListView_SelectedIndexChanged);
         // 
         // _oldTypeHeader
         // 
         resources.ApplyResources(this._oldTypeHeader, "_oldTypeHeader");
         // 
         // _newTypeHeader
         // 
         resources.ApplyResources(this._newTypeHeader, "_newTypeHeader");
         // 
         // NewLabelColumn
         // 
         resources.ApplyResources(this.NewLabelColumn, "NewLabelColumn");
         // 
         // _typeColumnHeader
         // 
         resources.ApplyResources(this._typeColumnHeader, "_typeColumnHeader");
         // 
         // _deleteButton
         // 
         resources.ApplyResources(this._deleteButton, "_deleteButton");
         this._deleteButton.Name = "_deleteButton";
         this._deleteButton.UseVisualStyleBackColor = true;
         this._deleteButton.Click += new System.EventHandler(this._deleteButton_Click);
         // 
         // _editButton
         // 
         resources.ApplyResources(this._editButton, "_editButton");
         this._editButton.Name = "_editButton";
         this._editButton.UseVisualStyleBackColor = true;
         this._editButton.Click += new System.EventHandler(this._editButton_Click);
         // 
         // _signalMappingButton
         // 
         resources.ApplyResources(this._signalMappingButton, "_signalMappingButton");
         this._signalMappingButton.Name = "_signalMappingButton";
         this._signalMappingButton.UseVisualStyleBackColor = true;
         this._signalMappingButton.Click += new System.EventHandler(this._addNewButton_Click);
         // 
         // _markerMappingButton
         // 
         resources.ApplyResources(this._markerMappingButton, "_markerMappingButton");
         this._markerMappingButton.Name = "_markerMappingButton";
         this._markerMappingButton.UseVisualStyleBackColor = true;
         this._markerMappingButton.Click += new System.EventHandler(this._markerMappingButton_Click);
         // 
         // buttonPanel
         // 
         resources.ApplyResources(this.buttonPanel, "buttonPanel");
         this.buttonPanel.Controls.Add(this._markerMappingButton);
         this.buttonPanel.Controls.Add(this._signalMappingButton);
         this.buttonPanel.Controls.Add(this._editButton);
         this.buttonPanel.Controls.Add(this._deleteButton);
         this.buttonPanel.Name = "buttonPanel";
         // 
         // mappingsPanel
         // 
         this.mappingsPanel.Controls.Add(this.mappingsLabel);
         this.mappingsPanel.Controls.Add(this.buttonPanel);
         this.mappingsPanel.Controls.Add(this._mappingsListView);
         this.mappingsPanel.Controls.Add(this._categoryComboBox);
         this.mappingsPanel.Controls.Add(this.categoryLabel);
         resources.ApplyResources(this.mappingsPanel, "mappingsPanel");
         this.mappingsPanel.Name = "mappingsPanel";
         // 
         // mappingsLabel
         // 
         resources.ApplyResources(this.mappingsLabel, "mappingsLabel");
         this.mappingsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         this.mappingsLabel.Name = "mappingsLabel";
         this.mappingsLabel.UnderlineColor = System.Drawing.Color.LightGray;
         // 
         // optionsPanel
         // 
         this.optionsPanel.Controls.Add(this._automaticAliasingCheckbox);
         this.optionsPanel.Controls.Add(this.mappingOptionLabel);
         resources.ApplyResources(this.optionsPanel, "optionsPanel");
         this.optionsPanel.Name = "optionsPanel";
         // 
         // _automaticAliasingCheckbox
         // 
         resources.ApplyResources(this._automaticAliasingCheckbox, "_automaticAliasingCheckbox");
         this._automaticAliasingCheckbox.Name = "_automaticAliasingCheckbox";
         this._automaticAliasingCheckbox.UseVisualStyleBackColor = true;
         // 
         // mappingOptionLabel
         // 
         resources.ApplyResources(this.mappingOptionLabel, "mappingOptionLabel");
         this.mappingOptionLabel.ForeColor = System.Drawing.SystemColors.GrayText;
         this.mappingOptionLabel.Name = "mappingOptionLabel";
         this.mappingOptionLabel.UnderlineColor = System.Drawing.Color.LightGray;
         // 
         // MappingEditor
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.mappingsPanel);
         this.Controls.Add(this.optionsPanel);
         this.Name = "MappingEditor";
         this.buttonPanel.ResumeLayout(false);
         this.mappingsPanel.ResumeLayout(false);
         this.mappingsPanel.PerformLayout();
         this.optionsPanel.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion
   }
}
