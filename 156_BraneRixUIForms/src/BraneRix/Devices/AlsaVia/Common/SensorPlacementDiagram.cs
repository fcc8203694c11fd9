/*
 * Draws a sensor placement figure for a recording template and offers the template's sorted
 * channel labels as a tooltip. SetTemplate takes the body illustration bitmap and runs each
 * function in _templateProcessors over the template in list order. Each function returns an
 * overlay image or null, and every non-null overlay is drawn unscaled at the top-left corner, so
 * later overlays paint over earlier ones. It then fills the shared _builder with channel labels;
 * the link label's click handler puts that text into the tooltip, and its mouse-leave handler
 * removes it. InitializeComponent must run before anything touches the child controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia.Common
{
    public class SensorPlacementDiagram : UserControl
    {
        /// <summary>
        /// Overlay producers, each mapping a template to an image or null.
        /// InitializeTemplateProcessors fills this list once, and the order it adds them in is the
        /// drawing order.
        /// </summary>
        private List<Func<RecordingTemplate, Image>> _templateProcessors = new List<Func<RecordingTemplate, Image>>();
        /// <summary>
        /// Holds the newline-separated, sorted channel labels that ShowChannelList hands to the
        /// tooltip. PopulateChannelList rebuilds it for each non-null template.
        /// </summary>
        private StringBuilder _builder = new StringBuilder();

        public SensorPlacementDiagram()
        {
            // Creates the child controls that SetTemplate and SetToolTipProperties use, so it has
            // to run before them.
            InitializeComponent();
            DoubleBuffered = true;
            InitializeTemplateProcessors();
            // A null template draws only the body figure, with no overlays and no channel list.
            SetTemplate(null);
            SetToolTipProperties();
        }

        private void SetToolTipProperties()
        {
            // Delays are in milliseconds: the tooltip appears 100 ms after hovering and stays for
            // 32 seconds.
            _toolTip.InitialDelay = 100;
            _toolTip.ToolTipTitle = Strings.VideoChannels;
            _toolTip.AutoPopDelay = 32000;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void SetTemplate(RecordingTemplate template)
        {
            Bitmap bitmap = Images.A1_body_illustration;
            var graphics = Graphics.FromImage(bitmap);
            if (template != null)
            {
                foreach (var templateProcessor in _templateProcessors)
                {
                    // Each overlay is drawn at (0,0) without scaling, so the overlay images line
                    // up only if they share the base figure's coordinates. A null result leaves
                    // that part out.
                    var image = templateProcessor(template);
                    if (image != null)
                    {
                        graphics.DrawImageUnscaled(image, 0, 0);
                    }
                }
                PopulateChannelList(template);
            }

            _figurePictureBox.Image = bitmap;
            _seeChannelsLinkLabel.MouseClick += OnSeeChannelsLinkLabelMouseClick;
            _seeChannelsLinkLabel.MouseLeave += OnSeeChannelsLinkLabelMouseLeave;
        }

        private void PopulateChannelList(RecordingTemplate template)
        {
            _builder.Clear();
            // Collects each main type once, so a type's labels are added once even when many
            // channels share that type.
            var signalTypes = template.Channels.Select<ChannelTemplate, string>
                ((x) => x.Type.MainType).Distinct().ToList();

            var beforeSortingList = new List<string>();
            foreach (var group in signalTypes)
            {
                // This is a prefix match. For example, main types EEG and MagneticField.X give
                // only the EEG channel labels.
                if (group.StartsWith("MagneticField") ||
                    group.StartsWith("AngularVelocity") ||
                    group.StartsWith("Voltage") ||
                    group.StartsWith("Current")) // Skip magnetometer, gyroscope,
                                                 // voltage and current measurements
                {
                    continue;
                }
                foreach (var channel in template.Channels.Where<ChannelTemplate>
                                            ((x) => x.Type.MainType.Equals(group)).ToList())
                {
                    beforeSortingList.Add(channel.Label);
                }
            }
            // Labels from all kept types are sorted together, not per type, and duplicate labels
            // are kept.
            beforeSortingList.Sort();
            foreach (var item in beforeSortingList)
            {
                _builder.AppendLine(item);
            }
        }

        /// <summary>
        /// The tooltip text is set only on click and is cleared when the pointer leaves the label,
        /// so hovering alone shows nothing until the label is clicked.
        /// </summary>
        private void OnSeeChannelsLinkLabelMouseClick(object sender, EventArgs e)
        {
            ShowChannelList();
        }

        private void OnSeeChannelsLinkLabelMouseLeave(object sender, EventArgs e)
        {
            HideChannelList();
        }

        private void ShowChannelList()
        {
            _toolTip.SetToolTip(_seeChannelsLinkLabel, _builder.ToString());
        }

        private void HideChannelList()
        {
            // RemoveAll clears every tooltip on this ToolTip component, and the link label's
            // tooltip is the only one this control sets.
            _toolTip.RemoveAll();
        }

        #region Template Processors

        private void InitializeTemplateProcessors()
        {
            _templateProcessors.Add(RecorderProcessor);
            _templateProcessors.Add(ThoraxProcessor);
            _templateProcessors.Add(AbdomenProcessor);
            _templateProcessors.Add(EEGUnipolarProcessor);
            _templateProcessors.Add(PatientGroundProcessor);
            _templateProcessors.Add(ECGProcessor);
            _templateProcessors.Add(LeftLegProcessor);
            _templateProcessors.Add(RightLegProcessor);
            _templateProcessors.Add(OximeterProcessor);
            _templateProcessors.Add(EMGProcessor);
            _templateProcessors.Add(PressureProcessor);
            _templateProcessors.Add(SoundProcessor);
            _templateProcessors.Add(SASSetupProcessor);
        }

        private static Image RecorderProcessor(RecordingTemplate template)
        {
            return Images.A1_recorder;
        }

        private static Image ThoraxProcessor(RecordingTemplate template)
        {
            return Images.A1_rip_thorax;
        }

        private static Image AbdomenProcessor(RecordingTemplate template)
        {
            return Images.A1_rip_abdomen;
        }

        private static Image EEGUnipolarProcessor(RecordingTemplate template)
        {
            // The head cable appears only with a non-bipolar EEG channel and no SAS channel;
            // SASSetupProcessor draws its own setup instead.
            return !HasUnipolarEEG(template) || HasSASChannels(template) ? null : Images.A1_eeg_headcable;
        }

        private static Image PatientGroundProcessor(RecordingTemplate template)
        {
            // This needs no unipolar EEG, while the head cable needs one, so the ground electrode
            // and the head cable are never drawn together.
            return !HasUnipolarEEG(template) && HasT3EXGChannels(template) ? Images.A1_electrode_gnd : null;
        }

        private static Image ECGProcessor(RecordingTemplate template)
        {
            var result = template.Channels.Any<ChannelTemplate>((x) => x.Type.CompareTo(SignalTypes.EKG) == 0);
            return result ? Images.A1_electrode_ecg : null;
        }

        private static Image LeftLegProcessor(RecordingTemplate template)
        {
            var result = template.Channels.Any<ChannelTemplate>
                ((x) => x.Type.CompareTo(SignalTypes.LimbMovementLeft) == 0);
            // A SAS template suppresses both leg electrodes, the same way it suppresses the head
            // cable.
            return !result || HasSASChannels(template) ? null : Images.A1_electrode_leftleg;
        }

        private static Image RightLegProcessor(RecordingTemplate template)
        {
            var result = template.Channels.Any<ChannelTemplate>
                ((x) => x.Type.CompareTo(SignalTypes.LimbMovementRight) == 0);
            return !result || HasSASChannels(template) ? null : Images.A1_electrode_rightleg;
        }

        private static Image EMGProcessor(RecordingTemplate template)
        {
            // The main type is compared ignoring case, so "EMG.SUBMENTAL" also counts.
            var result = template.Channels.Any<ChannelTemplate>
                ((x) => String.Equals(x.Type.MainType, "EMG.Submental",
                StringComparison.OrdinalIgnoreCase));
            return !result ? null : Images.A1_eeg_chin;
        }

        private static Image OximeterProcessor(RecordingTemplate template)
        {
            // The plugin registry is queried on every call. A template counts as using an oximeter
            // when any SPP channel's device ID equals, ignoring case, the ID of a plugin in the
            // Oximeter category.
            var devicePlugins = PluginUtilities.GetDevicePluginsOfCategory(DeviceCategory.Oximeter);
            var oximeterDeviceIDs = devicePlugins.Select<IDevicePlugin, string>((op) => op.ID);
            var result = template.SPPChannels.Any<SPPTemplate>
                ((x) => oximeterDeviceIDs.Any<string>((y) => String.Equals(x.DeviceID, y, StringComparison.OrdinalIgnoreCase)));
            return !result ? null : Images.A1_oximeter;
        }

        private static Image SoundProcessor(RecordingTemplate template)
        {
            var result = template.Channels.Any<ChannelTemplate>
                ((x) => x.Type.CompareTo(SignalTypes.Audio) == 0);
            return !result ? null : Images.A1_sound;
        }

        private static Image SASSetupProcessor(RecordingTemplate template)
        {
            return !HasSASChannels(template) ? null : Images.A1_sas_setup;
        }

        private static Image PressureProcessor(RecordingTemplate template)
        {
            // Worked cases: cannula and mask give the mask; a flow generator alone gives the mask;
            // cannula only gives the cannula; mask only gives the mask; none of them gives null.
            var cannula = HasCannula(template);
            var mask = HasMask(template);
            var flowGenerator = HasFlowgenerator(template);

            ///Flowgenerator is mostly for Mask.
            return cannula && mask || flowGenerator ? Images.A1_mask : cannula ? Images.A1_cannula : mask ? Images.A1_mask : null;
        }

        private static bool HasCannula(RecordingTemplate template)
        {
            // Either a cannula pressure or a cannula flow channel counts.
            return template.Channels.Any<ChannelTemplate>
                ((x) => x.Type.CompareTo(SignalTypes.CannulaPressure) == 0 ||
                x.Type.CompareTo(SignalTypes.CannulaFlow) == 0);
        }

        private static bool HasMask(RecordingTemplate template)
        {
            return template.Channels.Any<ChannelTemplate>
                ((x) => x.Type.CompareTo(SignalTypes.DifferentialPressure) == 0 ||
                x.Type.CompareTo(SignalTypes.MaskPressure) == 0);
        }

        private static bool HasFlowgenerator(RecordingTemplate template)
        {
            // A flow generator is recognised only by this SPP device ID, compared ignoring case.
            return template.SPPChannels.Any<SPPTemplate>((x) => String.Equals
                     (x.DeviceID, "TelmeTec.ResMedSerialAdapter", StringComparison.OrdinalIgnoreCase));
        }

        private static bool HasT3EXGChannels(RecordingTemplate template)
        {
            // The "EXG" name prefix is matched case-sensitively, and only bipolar channels count.
            return template.Channels.Any<ChannelTemplate>
                ((x) => x.Name.StartsWith("EXG") && x.IsBipolar);
        }

        private static bool HasUnipolarEEG(RecordingTemplate template)
        {
            return template.Channels.Any<ChannelTemplate>
                                    ((x) => String.Equals(x.Type.MainType, "eeg",
                                     StringComparison.OrdinalIgnoreCase) && !x.IsBipolar);
        }

        private static bool HasSASChannels(RecordingTemplate template)
        {
            // A single EEG_AF3 channel marks the whole template as SAS, which changes the head
            // cable, leg electrode and SAS setup overlays.
            return template.Channels.Any<ChannelTemplate>((x) => x.TypeIs(SignalTypes.EEG_AF3));
        }

        #endregion

        #region Component Designer Section

        /// <summary>
        /// Builds the picture box and a flow panel holding the link label, taking layout and text
        /// from the resources. The tooltip is created inside components, so disposing components
        /// releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorPlacementDiagram));
            this._figurePictureBox = new System.Windows.Forms.PictureBox();
            this._seeChannelsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._figurePictureBox)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _figurePictureBox
            // 
            resources.ApplyResources(this._figurePictureBox, "_figurePictureBox");
            this._figurePictureBox.Name = "_figurePictureBox";
            this._figurePictureBox.TabStop = false;
            // 
            // _seeChannelsLinkLabel
            // 
            resources.ApplyResources(this._seeChannelsLinkLabel, "_seeChannelsLinkLabel");
            this._seeChannelsLinkLabel.LinkColor = System.Drawing.Color.Blue;
            this._seeChannelsLinkLabel.Name = "_seeChannelsLinkLabel";
            this._seeChannelsLinkLabel.TabStop = true;
            this._seeChannelsLinkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._seeChannelsLinkLabel);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // SensorPlacementDiagram
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._figurePictureBox);
            this.Controls.Add(this.flowLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "SensorPlacementDiagram";
            ((System.ComponentModel.ISupportInitialize)(this._figurePictureBox)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container that owns the tooltip; Dispose releases it when disposing is true.
        /// </summary>
        private IContainer components;
        private PictureBox _figurePictureBox;
        private LinkLabel _seeChannelsLinkLabel;
        private ToolTip _toolTip;
        private FlowLayoutPanel flowLayoutPanel1;

        #endregion
    }
}
