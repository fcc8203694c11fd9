using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.UI.Forms.Settings
{
  /// <summary>
  /// Base class for settings pages
  /// </summary>
  [DesignTimeVisible(false)]
  public class SettingsPage : UserControl
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public SettingsPage()
    {
      IsInitialized = false;
      // Settings load on Load, after the constructor and child controls have been created.
      Load += new EventHandler(SettingsPage_Load);
    }

    /// <summary>
    /// Dispose this object
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      // By delegate equality, a new delegate for the same method and target removes the one added
      // in the constructor.
      Load -= new EventHandler(SettingsPage_Load);
    }

    /// <summary>
    /// How the settings page's container should respond, if at all,
    /// if this settings page has told the container it should restart
    /// to apply changes.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(false)]
    public bool NeedsRestart { get; protected set; }

    /// <summary>
    /// Returns true if the settings page has been completely initialized,
    /// or false if it is currently in the middle of loading information into 
    /// its UI elements.
    /// Designer value should not be serialized.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(false)]
    public bool IsInitialized
    {
      get;
      set;
    }

    /// <summary>
    /// async void: IsInitialized becomes true only after InitializeSettings completes. Handlers can
    /// check it to skip change events raised while the UI is being filled. If InitializeSettings
    /// throws, it stays false.
    /// </summary>
    private async void SettingsPage_Load(object sender, EventArgs e)
    {
      await InitializeSettings();
      IsInitialized = true;
    }

    /// <summary>
    /// Override this routine to perform any initialization needed.
    /// </summary>
    protected virtual Task InitializeSettings()
    {
      return Task.CompletedTask;
    }

    /// <summary>
    /// A unique string identifier for this settings page
    /// </summary>
    public virtual string ID
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// The help topic of this page (0: none); the pages give theirs by overriding it.
    /// </summary>
    public virtual int HelpID => 0;

    /// <summary>
    /// The caption to display for this settings page.  Defaults to the class name.
    /// </summary>
    public virtual string Heading
    {
      get
      {
        return this.GetType().Name;
      }
    }/// <summary>
     /// An image to associate with the settings page
     /// </summary>
    public virtual Image Image
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Event handler for when the settings container (<see cref="SettingsPanel"/>) calls the settings.
    /// </summary>
    public virtual void OnSetActive()
    {
      this.Focus();
    }

    /// <summary>
    /// Event handler for when the settings container (<see cref="SettingsPanel"/>) is about to change the 
    /// current settings page to a different settings page.
    /// </summary>
    public virtual void OnKillActive() { }

    /// <summary>
    /// Event handler for when the settings container (<see cref="SettingsPanel"/>) is saving all changes.
    /// </summary>
    public virtual Task OnApply()
    {
      return Task.CompletedTask;
    }

    /// <summary>
    /// Event handler for when the settings container (<see cref="SettingsPanel"/>) has canceled changes and
    /// is reverting the settings to their original configuration.
    /// </summary>
    public virtual void OnCancel() { }

    /// <summary>
    /// Returns true if this page is part of the group used on the Patient Manager and Import dialogs
    /// </summary>
    /// <param name="tabGroup">Settings page tab group, typically the name of the tab</param>
    public virtual bool MatchesTabGroup(string tabGroup)
    {
      // Compares the heading exactly, which is the class name unless overridden.
      return Heading == tabGroup;
    }

    /// <summary>
    /// Removes any existing controls 
    /// </summary>
    public virtual void RemoveCustomProperties()
    {
      // Remove any existing controls
      int i = 0;
      // i advances only when nothing is removed, because RemoveAt shifts the next control into
      // slot i.
      while (i < Controls.Count)
      {
        if (Controls[i] is CustomPatientFieldControl)
        {
          Controls.RemoveAt(i);
        }
        else
        {
          i++;
        }
      }
    }

    /// <summary>
    /// Adds custom properties to the settings page.
    /// </summary>
    /// <param name="workspace">Workspace</param>
    /// <param name="subjectGuid">Subject guid</param>
    protected void AddCustomProperties(IWorkspace workspace, string subjectGuid)
    {
      // bottom stays -1 when no control is made, leaving Height unchanged. Otherwise the height is
      // the last bottom plus 5; a bottom of 240 gives 245.
      int bottom = -1;
      foreach (CustomPatientFieldControl control in CreateCustomFieldControls(workspace, subjectGuid, MatchesTabGroup))
      {
        control.Parent = this;
        // With Dock Top, each control brought to the front docks below the earlier ones, so they
        // stack in creation order.
        control.BringToFront();
        bottom = control.Bottom;
      }
      if (bottom != -1)
      {
        Height = bottom + 5;
      }
    }

    /// <summary>
    /// Creates custom field controls to display for a workspace or subject.
    /// </summary>
    /// <param name="workspace">Workspace that owns all of the subjects.</param>
    /// <param name="subjectGuid">Subject guid to display properties for.  If Guid.Empty (default) patient properties will be displayed.</param>
    /// <param name="controlApplies">Function to determine which tab groups to display controls for.</param>
    public static IEnumerable<CustomPatientFieldControl> CreateCustomFieldControls(IWorkspace workspace, string subjectGuid, Func<string, bool> controlApplies)
    {
      IEnumerable<IPatientField> subjectEditingSession = null;
      // For an empty guid, no subject values are loaded and the controls show template fields
      // only.
      if (subjectGuid != Guid.Empty.ToString())
      {
        subjectEditingSession = workspace.SubjectInfo.CustomFields.GetFields(subjectGuid);
      }
      List<IPatientFieldTemplate> templates = new List<IPatientFieldTemplate>();
      // Recording-indexer templates come first, so on a repeated PropertyID their template is the
      // one used.
      templates.AddRange(workspace.Application.RecordingIndexer.CustomFields.AllFieldTemplates());
      templates.AddRange(workspace.SubjectInfo.CustomFields.AllFieldTemplates());

      Dictionary<string, string> usedFields = new Dictionary<string, string>();
      Dictionary<string, CustomPatientFieldControl> categories = new Dictionary<string, CustomPatientFieldControl>();

      Dictionary<string, IPatientField> editingFields = new Dictionary<string, IPatientField>();
      if (subjectEditingSession != null)
      {
        foreach (IPatientField patientField in subjectEditingSession)
        {
          // The lowercased key matches a field to its template regardless of case. A later field
          // with the same lowercased ID replaces the earlier one.
          editingFields[patientField.PropertyID.ToLower()] = patientField;
        }
      }

      List<CustomPatientFieldControl> controls = new List<CustomPatientFieldControl>();
      foreach (IPatientFieldTemplate fieldTemplate in templates)
      {
        //Only use a field once (we are merging templates that can have duplicate fields)
        if (!usedFields.ContainsKey(fieldTemplate.PropertyID))
        {
          usedFields.Add(fieldTemplate.PropertyID, string.Empty);
          //Make sure this control needs to be displayed
          if (controlApplies(fieldTemplate.TabGroupLabel))
          {
            CustomPatientFieldControl control = null;
            //If the field has a category and we have already created that custom field control,
            //just add the control to the already existing control
            if (!string.IsNullOrWhiteSpace(fieldTemplate.Category))
            {
              // Fields sharing a category go into one control; each field with a blank category
              // gets its own.
              if (categories.ContainsKey(fieldTemplate.Category))
              {
                control = categories[fieldTemplate.Category];
              }
              else
              {
                control = new CustomPatientFieldControl();
                categories.Add(fieldTemplate.Category, control);
              }
            }
            //If we didn't find a category for this field, create a new field control for it.
            if (control == null)
            {
              control = new CustomPatientFieldControl();
            }


            editingFields.TryGetValue(fieldTemplate.PropertyID.ToLower(), out IPatientField editingField);

            control.Add(fieldTemplate, editingField);
            //Add docking padding
            control.Padding = new Padding(10, 0, 15, 0);
            //Add docking
            control.Dock = DockStyle.Top;
            // A category control is added once per field in it, so the returned list can contain
            // the same control more than once.
            controls.Add(control);
          }
        }
      }
      return controls;
    }

    /// <summary>
    /// Returns true if the settings page has unsaved changes
    /// </summary>
    public bool IsDirty { get; protected set; }

    /// <summary>
    /// Validates settings before saving them.
    /// </summary>
    /// <returns></returns>
    public virtual bool ValidateSettings()
    {
      return true;
    }
  }
}
