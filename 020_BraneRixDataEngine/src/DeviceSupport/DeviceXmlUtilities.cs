/*
 * Builds a RecordingTemplates XML document from recording types and their device templates, and
 * works out which device plugin IDs a recording type accepts. CreateRecordingTemplateXML keeps
 * only the recording types that RecordingTypeContainsDevice accepts. For each of them it merges
 * the channels, references, properties and first non-empty study type of the referenced templates,
 * then adds SPP channels from plugins listed by GetAddableDeviceTypes. GetAddableDeviceTypes loads
 * every device plugin on each call and narrows them per family. The whole document is written into
 * a string buffer and returned as one string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public static class DeviceXmlUtilities
    {
        /// <summary>
        /// The two device IDs decide which recording types are emitted. The DeviceType element gets
        /// secondaryDeviceId when that ID is one of the type's device keys, and fallbackDeviceId
        /// otherwise, including the A1 special case where neither key is present.
        /// </summary>
        public static string CreateRecordingTemplateXML(IEnumerable<RecordingTemplate> recordingTemplates, IEnumerable<RecordingType> recordingTypes, string fallbackDeviceId, string secondaryDeviceId)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
                {
                    // Because the writer targets a StringWriter, the XML declaration reports
                    // UTF-16 encoding.
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("RecordingTemplates");

                    foreach (RecordingType recordingType in recordingTypes)
                    {
                        //  Device under test selected in plugin UI may not be the same type in the xml (A1S fills the A1 recording types).
                        if (RecordingTypeContainsDevice(recordingType, fallbackDeviceId, secondaryDeviceId))
                        {
                            var isSecondaryDeviceIdUsed = recordingType.DeviceAndTemplateIds.Any(x => x.Key == secondaryDeviceId);

                            ChannelTemplates channelTemplates = new ChannelTemplates();
                            SPPTemplates sppTemplates = new SPPTemplates();
                            ReferenceTemplates referenceTemplates = new ReferenceTemplates();
                            PropertyBag propertyBag = new PropertyBag();

                            // Evaluated once per matching recording type, so the plugins are
                            // loaded again for every type written.
                            List<string> addableDeviceTypes = DeviceXmlUtilities.GetAddableDeviceTypes(recordingType.Type);

                            // This stays empty until the first template with a non-empty
                            // StudyType. Later templates cannot replace it, so the order of the
                            // dictionary values decides which study type wins.
                            string studyType = string.Empty;

                            foreach (string deviceProfileId in recordingType.DeviceAndTemplateIds.Values)
                            {
                                // Template IDs with no match in recordingTemplates are skipped
                                // without output; if IDs repeat, the first template found is used.
                                RecordingTemplate recordingTemplate = recordingTemplates.FirstOrDefault(p => p.TemplateID == deviceProfileId);

                                if (recordingTemplate != null)
                                {
                                    if (studyType.Equals(string.Empty) && !recordingTemplate.StudyType.Equals(string.Empty))
                                    {
                                        studyType = recordingTemplate.StudyType;
                                    }

                                    channelTemplates.AddRange(recordingTemplate.Channels);

                                    foreach (ReferenceTemplate reference in recordingTemplate.References)
                                    {
                                        referenceTemplates.Add(reference);
                                    }

                                    propertyBag.Add(recordingTemplate.Properties);
                                }
                            }

                            foreach (string deviceProfileTitle in recordingType.DeviceAndTemplateIds.Keys)
                            {
                                // A key yields a plugin ID only if GetAddableDeviceTypes listed it
                                // for this recording type; otherwise deviceProfile is null and
                                // falls into the skip case.
                                var deviceProfile = addableDeviceTypes.FirstOrDefault(x => x == deviceProfileTitle);
                                // The null case and the four named device IDs contribute no SPP
                                // channels. Any other addable device supplies the SppChannels of
                                // its plugin.
                                switch (deviceProfile)
                                {
                                    case null:
                                    case "TelmeTec.A1Device":
                                    case "TelmeTec.A1OnlineDevice":
                                    case "TelmeTec.T3Device":
                                    case "TelmeTec.LorvitorC1AccessPoint":
                                        break;
                                    default:
                                        IDevicePlugin devicePlugin = PluginUtilities.GetDevicePlugin(deviceProfile);

                                        // A plugin that cannot be found, or one with no
                                        // SppChannels, adds nothing.
                                        if (devicePlugin?.SppChannels != null)
                                        {
                                            foreach (SPPTemplate sppTemplate in devicePlugin.SppChannels)
                                            {
                                                sppTemplates.Add(sppTemplate);
                                            }
                                        }
                                        break;
                                }
                            }

                            xmlWriter.WriteStartElement("RecordingTemplate");
                            xmlWriter.WriteElementString("Name", recordingType.Name);
                            xmlWriter.WriteElementString("TemplateID", recordingType.Id.ToString());
                            // RecordingID, HASH and Tags are written empty, and TimestampPeriod is
                            // always 10.
                            xmlWriter.WriteElementString("RecordingID", string.Empty);
                            xmlWriter.WriteElementString("HASH", string.Empty);
                            xmlWriter.WriteElementString("Tags", string.Empty);
                            xmlWriter.WriteElementString("DeviceType", isSecondaryDeviceIdUsed ? secondaryDeviceId : fallbackDeviceId);
                            xmlWriter.WriteElementString("StudyType", studyType);
                            xmlWriter.WriteElementString("TimestampPeriod", 10.ToString());
                            xmlWriter.WriteElementString("Description", recordingType.Description);
                            xmlWriter.WriteStartElement("Properties");
                            // WriteRaw inserts the text unescaped, so the output is only
                            // well-formed if ToXml returns a well-formed fragment; the same holds
                            // for the channel, SPP and reference XML below.
                            xmlWriter.WriteRaw(propertyBag.ToXml());
                            xmlWriter.WriteEndElement();

                            // Channels, SPPChannels and References are written only when
                            // non-empty, so a reader of this XML must accept their absence.
                            if (channelTemplates.Count > 0)
                            {
                                xmlWriter.WriteStartElement("Channels");

                                foreach (ChannelTemplate channelTemplate in channelTemplates)
                                {
                                    xmlWriter.WriteRaw(channelTemplate.ToXML());
                                }
                                xmlWriter.WriteEndElement();
                            }
                            if (sppTemplates.Count > 0)
                            {
                                xmlWriter.WriteStartElement("SPPChannels");

                                foreach (SPPTemplate sppTemplate in sppTemplates)
                                {
                                    xmlWriter.WriteRaw(sppTemplate.ToXML());
                                }
                                xmlWriter.WriteEndElement();
                            }

                            if (referenceTemplates.Count > 0)
                            {
                                xmlWriter.WriteStartElement("References");

                                foreach (ReferenceTemplate referenceTemplate in referenceTemplates)
                                {
                                    xmlWriter.WriteRaw(referenceTemplate.ToXML());
                                }
                                xmlWriter.WriteEndElement();
                            }

                            xmlWriter.WriteEndElement();
                        }
                    }
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();

                    return stringWriter.GetStringBuilder().ToString();
                }
            }
        }

        /// <summary>
        /// Returns true when either ID is one of the type's device keys. Otherwise it returns true
        /// only when either ID is "TelmeTec.A1Device" and the type has a
        /// "TelmeTec.A1SASVirtualDevice" key. Example: fallback "TelmeTec.A1Device" against keys
        /// {"TelmeTec.A1SASVirtualDevice"} fails the first test and passes the second.
        /// </summary>
        private static bool RecordingTypeContainsDevice(RecordingType recordingType, string fallbackDeviceId, string secondaryDeviceId)
        {
            //  Does the xml template contain the Device under test being used to load the recording type the plugin?
            if (recordingType.DeviceAndTemplateIds.Any(t =>
                            t.Key.Equals(fallbackDeviceId) ||
                            t.Key.Equals(secondaryDeviceId)))
            {
                return true;
            }

            //  We have to handle a special case here.  An A1S can only fit into recording templates with an "TelmeTec.A1Device" device type specified; however, since
            //  channels are written based on device, we need to explicitly look for the "TelmeTec.A1SASVirtualDevice" too.  If both are true, this recording type
            //  will work.
            return ("TelmeTec.A1Device".Equals(fallbackDeviceId) ||
                "TelmeTec.A1Device".Equals(secondaryDeviceId)) &&
                recordingType.DeviceAndTemplateIds.Keys.Contains("TelmeTec.A1SASVirtualDevice");
        }

        /// <summary>
        /// Returns every qualifying TripleO plugin ID, plus one ID per other family: the qualifying
        /// plugin with the lowest Generation. Example: a family whose allowed plugins have
        /// generations 2 and 1 yields only the generation-1 ID.
        /// </summary>
        public static List<string> GetAddableDeviceTypes(RecordingTypeEnum recordingTypeEnum)
        {
            List<string> profileTitles = new List<string>();

            List<IDevicePlugin> availableDevicePlugins = PluginLoader.LoadPlugins(PluginType.Device).OfType<IDevicePlugin>().ToList();
            // Families are collected from all plugins before the recording-type filter, so the Any
            // check below drops families that have no usable member.
            List<DeviceFamily> availableDeviceFamilies = availableDevicePlugins.Select(p => p.Family).Distinct().ToList();
            foreach (DeviceFamily family in availableDeviceFamilies)
            {
                List<IDevicePlugin> availableDevicesInFamily = availableDevicePlugins.Where(p => (p.Family == family && p.CanBeUsedInRecordingType(recordingTypeEnum))).ToList();
                if (availableDevicesInFamily.Any())
                {
                    if (family == DeviceFamily.TripleO)
                    {
                        //  Add all TripleO plugins to the recording
                        foreach (IDevicePlugin device in availableDevicesInFamily)
                        {
                            profileTitles.Add(device.ID);
                        }
                    }
                    else
                    {
                        //  Add only the device with the lowest generation
                        IDevicePlugin firstDevice = availableDevicesInFamily.OrderBy(p => p.Generation).FirstOrDefault();
                        profileTitles.Add(firstDevice.ID);
                    }
                }
            }

            return profileTitles.ToList();
        }
    }
}
