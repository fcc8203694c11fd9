/*
 * A WinForms control that shows one device as a row: its picture with a status overlay, its name,
 * an enable/disable link, a combo box of recording templates and edit/new links. The constructor
 * fixes which links are visible, and OnLoad fills the combo and draws the overlay once.
 * SetDevicePreference applies a saved entry, and GetPreferenceEntry and IsReady read the current
 * state back. Selection, enable and edit actions call UpdateControlStatus, which recomputes
 * enabled state, visibility and height, and raise TemplateChanged. Virtual devices switch to
 * pin-number mode, where the combo is hidden and the edit link opens a pin and Bluetooth address
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IServiceProvider = System.IServiceProvider;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using RecordingTemplate = Lorvitor.ComponentModel.RecordingTemplate;

namespace BraneRix.Devices
{
   [DesignTimeVisible(false)]
   public class OnlineRecordingTemplateDeviceEntryControl : UserControl
   {
      #region Public Items
      /// <summary>
      /// Picture box that, when disabled, draws a greyed copy of its image instead of the normal
      /// one. It first composes the image into a bitmap the size of the control according to
      /// SizeMode. When disabled with no Image, nothing is painted.
      /// </summary>
      public class XPicturebox : PictureBox
      {
          protected override void OnPaint(PaintEventArgs pe)
          {
              if (Enabled)
              {
                  base.OnPaint(pe);
                  return;
              }
              if (Image != null)
              {
                  var gr = pe.Graphics;
                  using (Image finalImage = new Bitmap(Width, Height))
                  {
                      using (Graphics graph = Graphics.FromImage(finalImage))
                      {
                          // StretchImage maps the whole source image onto the whole control;
                          // Normal and the fallback branch also draw it scaled to the control's
                          // size.
                          if (SizeMode == PictureBoxSizeMode.StretchImage)
                          {
                              graph.DrawImage(Image, new Rectangle(0, 0, Width, Height),
                                              new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);
                          }
                          else if (SizeMode == PictureBoxSizeMode.Normal)
                          {
                              graph.DrawImage(Image, 0, 0, Width, Height);
                          }
                          else if (SizeMode == PictureBoxSizeMode.AutoSize)
                          {
                              graph.DrawImage(Image, 0, 0, Image.Width, Image.Height);
                              // In AutoSize mode the control resizes itself to the image while
                              // painting.
                              Width = Image.Width;
                              Height = Image.Height;
                          }
                          else if (SizeMode == PictureBoxSizeMode.CenterImage)
                          {
                              // do nothing
                          }
                          else
                          {
                              graph.DrawImage(Image, 0, 0, Width, Height);
                          }
                      }
                      // Draws the composed bitmap greyed at the top-left corner, with a
                      // transparent background.
                      ControlPaint.DrawImageDisabled(gr, finalImage, 0, 0, Color.Transparent);
                  }
              }
          }
      }

      /// <summary>
      /// Raised after a selection change, an enable/disable toggle or an edit-link click, so
      /// listeners can read GetPreferenceEntry again.
      /// </summary>
      public event EventHandler TemplateChanged;
      #endregion

      /// <summary>
      /// deviceUI must be non-null because its LargeImage is read here. The main device gets no
      /// enable/disable link, so the user cannot switch it off. A virtual device is put in
      /// pin-number mode and always shows the edit link.
      /// </summary>
      public OnlineRecordingTemplateDeviceEntryControl(IDevice device, IDeviceUIPlugin deviceUI, IWorkspace workspace, string devicename,
                                                      bool mainDevice, bool allowEdit, bool allowNew)
      {
         InitializeComponent();
         pictureBox1.Visible = true;
         label1.Visible = true;
         _device = device;
         _deviceUI = deviceUI;
         _workspace = workspace;
         _deviceImage.Image = deviceUI.LargeImage;
         _devicenameLabel.Text = devicename;
         // Starts enabled; SetDevicePreference may later overwrite this from a saved entry.
         DeviceEnabled = true;

         _stateImageIdle = Properties.Resources.GreenCheckmark_16;
         _stateImageOffline = Properties.Resources.redDelete16px;
         _disableEnableLinkLabel.Visible = (!mainDevice);
         _editLinkLabel.Visible = allowEdit;
         _newTemplateLink.Visible = allowNew;

         label1.Text = Strings.Appends_to_any_recording_already_on_the_device_;
         // Runs after InitializeComponent, so this width replaces the designer's value of 1.
         dividerLine1.PenWidth = 3;

         if (device is IVirtualDevice)
         {
            SetPinNumberMode();
            _editLinkLabel.Visible = true;
         }
      }

      private void SetPinNumberMode()
      {
         _pinNumberMode = true;
         _templatesComboBox.Visible = false;
      }

      public bool DeviceEnabled
      {
         get { return _deviceEnabled; }
         set { _deviceEnabled = value; }
      }

      /// <summary>
      /// A disabled device always counts as ready. An enabled one needs a device and, if its UI
      /// caps demand a template, a selected template or a pending _tmp name. The entry cannot be
      /// null here because _device was checked first.
      /// </summary>
      public bool IsReady
      {
         get
         {
            if (!DeviceEnabled)
            {
               return true;
            }

            if (_device == null)
            {
               return false;
            }

            if (DeviceRequiresTemplate())
            {
               DevicePreference.DevicePreferenceEntry entry = GetPreferenceEntry();
               if (entry.RecordingTemplate == null)
               {
                  return false;
               }
            }

            return true;
         }
      }

      private bool DeviceRequiresTemplate()
      {
         if (_deviceUI == null)
         {
            return false;
         }
         // Flag test: the result is true only if the RequiresRecordingTemplate bit is set in Caps,
         // whatever other bits are present.
         return (_deviceUI.Caps & DeviceUICapabilities.RequiresRecordingTemplate) == DeviceUICapabilities.RequiresRecordingTemplate;
      }

      /// <summary>
      /// Recomputes visibility, enabled state and height from the current selection, DeviceEnabled
      /// and pin mode. It requires the control to have a parent, since Parent is dereferenced at
      /// the end.
      /// </summary>
      private void UpdateControlStatus()
      {
         // The selection is read before any visibility changes so the edit-link and height
         // decisions below use it.
         var rt = _templatesComboBox.SelectedItem as RecordingTemplate;

         if (!DeviceRequiresTemplate())
         {
            _templatesComboBox.Visible = false;
            _editLinkLabel.Visible = false;
            _newTemplateLink.Visible = false;

            if (_pinNumberMode)
            {
               _recordingTemplateLabel.Text = string.Empty;

               var btAddress = string.Empty;

               // In pin mode the template label is reused to show the device's Bluetooth address,
               // when that property exists.
               if (_device.Properties.Keys.Contains("BluetoothAddress"))
               {
                  btAddress = _device.Properties["BluetoothAddress"].ToString();
                  _recordingTemplateLabel.Text += Environment.NewLine + Properties.Resources.BluetoothID + btAddress;
               }
            }
            else // no pin number mode?
            {
               _recordingTemplateLabel.Visible = false;
            }
         }

         // The link text shows the action a click would take: "enable" while disabled, "disable"
         // while enabled.
         if (!DeviceEnabled)
         {
            _deviceImage.Enabled = false;
            _disableEnableLinkLabel.Text = Strings.enable;
         }
         else
         {
            _deviceImage.Enabled = true;
            _disableEnableLinkLabel.Text = Strings.disable;
         }

         _templatesComboBox.Enabled = DeviceEnabled;
         _newTemplateLink.Enabled = DeviceEnabled;
         _deviceImage.Enabled = DeviceEnabled;
         _recordingTemplateLabel.Enabled = DeviceEnabled;
         _devicenameLabel.Enabled = DeviceEnabled;

         // && binds tighter than ||: the edit link shows for a selected template whose ID is not
         // the empty GUID, or always in pin mode. This overrides the hiding done above.
         _editLinkLabel.Visible = rt != null && rt.TemplateID != Guid.Empty.ToString() || _pinNumberMode;

         // When the selected template's ID is the all-zero GUID, the warning icon and label are
         // shown and the control ends 25 pixels below the flow panel instead of 7.
         if (rt != null && rt.TemplateID == "00000000-0000-0000-0000-000000000000")
         {
             this.Height = flowLayoutPanel1.Top + flowLayoutPanel1.Height + 25;
             pictureBox1.Visible = true;
             label1.Visible = true;
         }
         else
         {
             this.Height = flowLayoutPanel1.Top + flowLayoutPanel1.Height + 7;
             pictureBox1.Visible = false;
             label1.Visible = false;
         }

         this.Parent.Refresh();
      }

      public IDevice Device
      {
         get
         {
            return _device;
         }
         // Only a different device triggers a redraw of the overlay and a refill of the templates.
         set
         {
            if (value != _device)
            {
               _device = value;
               UpdateDeviceState();
            }
         }
      }

      public string DeviceID
      {
         // Comes from the UI plugin, not from the current device, so it works while Device is
         // null.
         get
         {
            return _deviceUI.DeviceID;
         }
      }

      /// <summary>
      /// Marshals itself to the UI thread when called from another thread. It scales LargeImage to
      /// the picture box and stamps the green or red state icon in the bottom-right corner: for a
      /// 48x48 box and a 16x16 icon it is drawn at (32, 32). It then refills the templates.
      /// </summary>
      private void UpdateDeviceState()
      {
         if (InvokeRequired)
         {
            BeginInvoke(new Action(UpdateDeviceState));
            return;
         }

         var image = new Bitmap(_deviceUI.LargeImage, _deviceImage.Size);

         // A null device shows the offline icon and any device shows the idle icon.
         Image overlay = (_device == null) ? _stateImageOffline : _stateImageIdle;
         var graphics = Graphics.FromImage(image);
         graphics.DrawImageUnscaled(overlay, _deviceImage.Width - overlay.Width, _deviceImage.Height - overlay.Height);
         graphics.Dispose();

         _deviceImage.Image = image;

         PopulateTemplates();
      }

      /// <summary>
      /// A null entry leaves DeviceEnabled unchanged and falls back to the default template.
      /// </summary>
      public void SetDevicePreference(DevicePreference.DevicePreferenceEntry devicePreferenceEntry)
      {
         RecordingTemplate template = null;

         if (devicePreferenceEntry != null)
         {
            DeviceEnabled = devicePreferenceEntry.Enabled;
            // by using the service call below, it always includes the alwaysRecord.rtx template even if it was not saved there
            template = _workspace.Application.DeviceManager.Templates.Find(_device.ID,
                                                                           devicePreferenceEntry.RecordingTemplate);
         }

         // Covers both a null entry and a saved template name the manager could not find.
         if (template == null)
         {
            template = DeviceUtilities.GetDefaultTemplate(_workspace.Application, _device);
         }

         // Before OnLoad has filled the combo, the template is parked in _tmp. PopulateTemplates
         // selects it later and clears it.
         if (_templatesComboBox.Items.Count == 0)
         {
            _tmp = template;
         }
         else
         {
            _templatesComboBox.SelectedItem = template;
         }

         UpdateControlStatus();
      }

      /// <summary>
      /// The flag limits this setup to the first load. PopulateTemplates may run twice here because
      /// UpdateDeviceState calls it again; the second run keeps the first run's selection.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         if (!_isLoaded)
         {
            _isLoaded = true;
            if ((_deviceUI.Caps & DeviceUICapabilities.RequiresRecordingTemplate) == DeviceUICapabilities.RequiresRecordingTemplate)
            {
               PopulateTemplates();
            }

            UpdateDeviceState();
            UpdateControlStatus();
         }
      }

      private void _templatesComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         UpdateControlStatus();
         if (TemplateChanged != null)
         {
            TemplateChanged(this, EventArgs.Empty);
         }
      }

      private void _disableEnableLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // UpdateControlStatus then swaps the link text and greys out the other parts.
         DeviceEnabled = !DeviceEnabled;
         UpdateControlStatus();

         if (TemplateChanged != null)
         {
            TemplateChanged(this, EventArgs.Empty);
         }
      }

      private void _editLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         // Pin mode builds a replacement device from the plugin with cloned properties plus the
         // new pin and Bluetooth address. It registers the device, swaps it into the workspace's
         // current device, which must be an ICompositeDevice for the cast to succeed, and adopts
         // it. _device is assigned directly, so the image and templates are not refreshed.
         if (_pinNumberMode)
         {
            using (var frm = new EditPinAndSerialForm(_device))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
               if (frm.ShowDialog(this) == DialogResult.OK)
               {
                  var props = _device.Properties.Clone();
                  var devicePlugin = _workspace.Application.Plugins.Find(_device.ID) as IDevicePlugin;
                  IDevice device = devicePlugin.CreateDevice();

                  props["PinNumber"] = frm.PinNumber;
                  props["BluetoothAddress"] = frm.BluetoothID;
                  device.Properties = props;

                  _workspace.Application.DeviceManager.Devices.Add(device);

                  ICompositeDevice compositeDevice = (ICompositeDevice)_workspace.CurrentDevice;

                  compositeDevice.Remove(_device.ID, _device.Serial);
                  compositeDevice.Add(new CompositeDeviceEntry(device));

                  _device = device;
                  UpdateControlStatus();
               }
            }
         }
         else
         {
            var devUIHandler = ((IServiceProvider)_workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
            if (devUIHandler != null)
            {
               var template = _templatesComboBox.SelectedItem as RecordingTemplate;
               if (template == null)
               {
                  return;
               }
               // Edits work on a temporary clone with a fresh ID, so the selected template is not
               // changed in place. The name suffix is added only when the source is not already
               // marked modified, e.g. "Voice" becomes "Voice (modified)" once and does not stack
               // on later edits.
               var clonedTemplate = template.Clone();
               clonedTemplate.IsTemporary = true;
               if (!clonedTemplate.Properties.ValueExists("modified", typeof(bool)))
               {
                  clonedTemplate.Name = template.Name + string.Format(" ({0})",Strings.modified);
               }
               clonedTemplate.TemplateID = Guid.NewGuid().ToString();
               clonedTemplate.Properties["modified"] = true;

               // A null result means the user cancelled; returning here skips TemplateChanged.
               RecordingTemplate newTemplate = devUIHandler.ManageDeviceRecordingTemplate(_workspace, template.DeviceType, clonedTemplate, null);
               if (newTemplate == null)
               {
                  return;
               }

               _templatesComboBox.BeginUpdate();
               // Earlier modified copies are removed first, so the combo holds at most one
               // modified template, the one just added.
               var itemsToRemove = _templatesComboBox.Items.OfType<RecordingTemplate>().
                  Where(x => x.Properties.GetBool("modified", false)).ToArray();
               foreach (RecordingTemplate item in itemsToRemove)
               {
                  _templatesComboBox.Items.Remove(item);
               }

               _templatesComboBox.Items.Add(newTemplate);
               _templatesComboBox.SelectedItem = newTemplate;
               _templatesComboBox.EndUpdate();
            }
         }
         // Also raised in pin mode, including a cancelled dialog, and when no IDeviceUIHandler
         // service is available.
         if (TemplateChanged != null)
         {
            TemplateChanged(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// Rebuilds the list and restores a selection. The on-device default goes first only when the
      /// new-template link is hidden and the device supports it, followed by every template the
      /// manager finds for the device. Priority: the previous selection, else the pending _tmp,
      /// else the default template.
      /// </summary>
      private void PopulateTemplates()
      {
         var se = _templatesComboBox.SelectedItem;
         _templatesComboBox.Items.Clear();

         if (Device == null)
         {
            return;
         }

         if (!_newTemplateLink.Visible && Device.SupportsOnDeviceRecordingTemplate)
         {
            _templatesComboBox.Items.Add(RecordingTemplate.AsOnDeviceDefaultTemplate);
         }

         RecordingTemplate template = null;
         if (_device != null)
         {
            template = DeviceUtilities.GetDefaultTemplate(_workspace.Application, Device);
         }

         foreach (RecordingTemplate rt in _workspace.Application.DeviceManager.Templates.FindForDevice(Device))
         {
            _templatesComboBox.Items.Add(rt);
         }

         if (se == null)
         {
            if (template != null)
            {
               _templatesComboBox.SelectedItem = template;
            }

            if (_tmp != null)
            {
               _templatesComboBox.SelectedItem = _tmp;
               _tmp = null;
            }
         }
         else
         {
            _templatesComboBox.SelectedItem = se;
         }

      }

      /// <summary>
      /// Stores only the dialog's Bluetooth address in the current device's properties.
      /// </summary>
      private void EditPinAndBluetoothAddress()
      {
         using (var frm = new EditPinAndSerialForm(_device))
         {
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
               _device.Properties["BluetoothAddress"] = frm.BluetoothID;
            }
         }
      }
      /// <summary>
      /// Gets the preference entry.
      /// </summary>
      /// <returns></returns>
      internal DevicePreference.DevicePreferenceEntry GetPreferenceEntry()
      {
         // Returns null when there is no device. The template name comes from the live selection,
         // else from the pending _tmp, else stays unset. SelectedRecordingTemplate is set only
         // from a live selection.
         DevicePreference.DevicePreferenceEntry entry = null;
         if (_device != null)
         {
            entry = new DevicePreference.DevicePreferenceEntry();
            entry.DeviceID = _device.ID;
            entry.DeviceSerial = _device.Serial;
            entry.Enabled = DeviceEnabled;
            if (_templatesComboBox.SelectedItem != null)
            {
               entry.RecordingTemplate = ((RecordingTemplate)_templatesComboBox.SelectedItem).Name;
               entry.SelectedRecordingTemplate = _templatesComboBox.SelectedItem as RecordingTemplate;
            }
            else if (_tmp != null)
            {
               entry.RecordingTemplate = _tmp.Name;
            }
         }

         return entry;
      }

      /// <summary>
      /// The validator rejects names already used by that device's templates, ignoring case, so
      /// "voice" is refused when "Voice" exists. The accepted template is added to the manager, and
      /// the list is rebuilt before selecting it so the new item is in the combo.
      /// </summary>
      private void _newTemplateLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         var devUIHandler = ((IServiceProvider)_workspace).GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
         var newTemplate = new RecordingTemplate();
         newTemplate.DeviceType = _device.ID;
         RecordingTemplate template = devUIHandler.ManageDeviceRecordingTemplate(
               _workspace,
               _device.ID,
               newTemplate, (x, id) => !_workspace.Application.DeviceManager.Templates.
                                         FindForDevice(id).Any(y => string.Equals(x, y.Name, StringComparison.OrdinalIgnoreCase)));

         if (template == null)
         {
            return;
         }

         _workspace.Application.DeviceManager.Templates.Add(template);

         PopulateTemplates();

         _templatesComboBox.SelectedItem = template;
      }

      /// <summary>
      /// Disposes the components container when present; child controls are disposed by the base
      /// class.
      /// </summary>
      [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer layout: positions, sizes and texts come from the resource file, and the three
      /// links and the combo are wired to the handlers above.
      /// </summary>
      private void InitializeComponent()
      {

         var resources = new System.ComponentModel.ComponentResourceManager(typeof(OnlineRecordingTemplateDeviceEntryControl));
         _deviceImage = new XPicturebox(); 
         _recordingTemplateLabel = new System.Windows.Forms.Label();
         _templatesComboBox = new System.Windows.Forms.ComboBox();
         _editLinkLabel = new System.Windows.Forms.LinkLabel();
         _devicenameLabel = new System.Windows.Forms.Label();
         _disableEnableLinkLabel = new System.Windows.Forms.LinkLabel();
         _newTemplateLink = new System.Windows.Forms.LinkLabel();
         _commandFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
         dividerLine1 = new BraneRix.UI.Forms.DividerLine();
         flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         pictureBox1 = new PictureBox();
         label1 = new Label();
         ((System.ComponentModel.ISupportInitialize)(_deviceImage)).BeginInit();
         _commandFlowPanel.SuspendLayout();
         flowLayoutPanel1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // _deviceImage
         // 
         resources.ApplyResources(_deviceImage, "_deviceImage");
         _deviceImage.Name = "_deviceImage";
         _deviceImage.TabStop = false;
         // 
         // _recordingTemplateLabel
         // 
         resources.ApplyResources(_recordingTemplateLabel, "_recordingTemplateLabel");
         _recordingTemplateLabel.Name = "_recordingTemplateLabel";
         // 
         // _templatesComboBox
         // 
         _templatesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         flowLayoutPanel1.SetFlowBreak(_templatesComboBox, true);
         _templatesComboBox.FormattingEnabled = true;
         resources.ApplyResources(_templatesComboBox, "_templatesComboBox");
         _templatesComboBox.Name = "_templatesComboBox";
         _templatesComboBox.SelectedIndexChanged += new System.EventHandler(_templatesComboBox_SelectedIndexChanged);
         // 
         // _editLinkLabel
         // 
         resources.ApplyResources(_editLinkLabel, "_editLinkLabel");
         _editLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
         _editLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
         _editLinkLabel.Name = "_editLinkLabel";
         _editLinkLabel.TabStop = true;
         _editLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(_editLinkLabel_LinkClicked);
         // 
         // _devicenameLabel
         // 
         resources.ApplyResources(_devicenameLabel, "_devicenameLabel");
         _devicenameLabel.Name = "_devicenameLabel";
         // 
         // _disableEnableLinkLabel
         // 
         resources.ApplyResources(_disableEnableLinkLabel, "_disableEnableLinkLabel");
         _disableEnableLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
         _disableEnableLinkLabel.LinkColor = System.Drawing.Color.RoyalBlue;
         _disableEnableLinkLabel.Name = "_disableEnableLinkLabel";
         _disableEnableLinkLabel.TabStop = true;
         _disableEnableLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(_disableEnableLinkLabel_LinkClicked);
         // 
         // _newTemplateLink
         // 
         resources.ApplyResources(_newTemplateLink, "_newTemplateLink");
         _newTemplateLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
         _newTemplateLink.LinkColor = System.Drawing.Color.RoyalBlue;
         _newTemplateLink.Name = "_newTemplateLink";
         _newTemplateLink.TabStop = true;
         _newTemplateLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._newTemplateLinkClicked);
         // 
         // _commandFlowPanel
         // 
         resources.ApplyResources(this._commandFlowPanel, "_commandFlowPanel");
         this._commandFlowPanel.Controls.Add(this._editLinkLabel);
         this._commandFlowPanel.Controls.Add(this._newTemplateLink);
         flowLayoutPanel1.SetFlowBreak(this._commandFlowPanel, true);
         this._commandFlowPanel.Name = "_commandFlowPanel";
         // 
         // dividerLine1
         // 
         resources.ApplyResources(this.dividerLine1, "dividerLine1");
         this.dividerLine1.BackColor = System.Drawing.Color.Transparent;
         this.dividerLine1.LineColor = System.Drawing.Color.WhiteSmoke;
         this.dividerLine1.Name = "dividerLine1";
         this.dividerLine1.PenWidth = 1;
         this.dividerLine1.UseGradient = false;
         // 
         // flowLayoutPanel1
         // 
         flowLayoutPanel1.Controls.Add(_recordingTemplateLabel);
         flowLayoutPanel1.Controls.Add(_templatesComboBox);
         flowLayoutPanel1.Controls.Add(this._commandFlowPanel);
         resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
         flowLayoutPanel1.Name = "flowLayoutPanel1";
         // 
         // pictureBox1
         // 
         pictureBox1.Image = Properties.Resources.Alert_or_Warning_1_16_n_p;
         resources.ApplyResources(pictureBox1, "pictureBox1");
         pictureBox1.Name = "pictureBox1";
         pictureBox1.TabStop = false;
         // 
         // label1
         // 
         resources.ApplyResources(label1, "label1");
         label1.Name = "label1";
         // 
         // OnlineRecordingTemplateDeviceEntryControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.Controls.Add(label1);
         this.Controls.Add(pictureBox1);
         this.Controls.Add(flowLayoutPanel1);
         this.Controls.Add(_disableEnableLinkLabel);
         this.Controls.Add(dividerLine1);
         this.Controls.Add(_devicenameLabel);
         this.Controls.Add(_deviceImage);
         this.Name = "OnlineRecordingTemplateDeviceEntryControl";
         ((System.ComponentModel.ISupportInitialize)(_deviceImage)).EndInit();
         _commandFlowPanel.ResumeLayout(false);
         _commandFlowPanel.PerformLayout();
         flowLayoutPanel1.ResumeLayout(false);
         flowLayoutPanel1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #region Private vars
      private IDevice _device;

      /// <summary>
      /// Overlay icons stamped onto the device picture by UpdateDeviceState.
      /// </summary>
      private Image _stateImageIdle;
      private Image _stateImageOffline;
      /// <summary>
      /// Set only for virtual devices; it hides the combo and redirects the edit link to the pin
      /// dialog.
      /// </summary>
      private bool _pinNumberMode;

      private IDeviceUIPlugin _deviceUI;
      private IWorkspace _workspace;
      private bool _deviceEnabled;
      /// <summary>
      /// Template chosen by SetDevicePreference before the combo had items. PopulateTemplates
      /// consumes it, and GetPreferenceEntry falls back to its name.
      /// </summary>
      private RecordingTemplate _tmp;
      /// <summary>
      /// Set on the first OnLoad so the load-time setup runs once.
      /// </summary>
      private bool _isLoaded;

      private System.ComponentModel.IContainer components;
      private XPicturebox _deviceImage;
      private System.Windows.Forms.Label _recordingTemplateLabel;
      private System.Windows.Forms.ComboBox _templatesComboBox;
      private System.Windows.Forms.LinkLabel _editLinkLabel;
      private System.Windows.Forms.Label _devicenameLabel;
      private BraneRix.UI.Forms.DividerLine dividerLine1;
      private System.Windows.Forms.LinkLabel _disableEnableLinkLabel;
      private System.Windows.Forms.LinkLabel _newTemplateLink;
      private System.Windows.Forms.FlowLayoutPanel _commandFlowPanel;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Label label1;
      #endregion Private vars
   }
}
