/*
 * Implements the /info command, which prints key=value lines about a connected device or, failing
 * that, about the recording loaded in the workspace. Execute first picks a device description. It
 * reuses the one a scan may already have stored on the context, or else it scans the drive at the
 * configured device path. When a device is found, WriteOutDeviceInfo builds a download device from
 * it, gathers recording, device property, oximeter and subject lines, and then writes them all in
 * one pass. With no device, WriteOutRecordingInfo writes the same keys straight from the loaded
 * recording's info.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ComponentModel.Status;
using Lorvitor.CommonStrings;
using Lorvitor.SelveZa.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    /// <summary>
    /// Command-line task that reports success only when either a device or a loaded recording
    /// supplied the information.
    /// </summary>
    class LorvitorInfoTask : LorvitorCommandLineTask
    {
        /// <inheritdoc/>
        public override string Name
        {
            get { return "Information"; }
        }

        /// <inheritdoc/>
        public override string Description
        {
            get { return "Prints device or recording info"; }
        }

        /// <summary>
        /// Two forms are accepted: /device /info reads from the attached device, and the
        /// open-recording argument followed by /info reads from a recording; UsageExamples mirrors
        /// the same two forms.
        /// </summary>
        public override string[] Usages
        {
            get
            {
                return new string[]
                    {
                        "/device /info",
                        $"{ArgumentStrings.OpenRecording} /info"
                    };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[]
                    {
                        "/device /info",
                        $"{ExampleStrings.OpenRecording} /info"
                    };
            }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            // The context's device information is reused only when its runtime type has exactly
            // this full name, as when the scan task stored it during auto-detection. A null or
            // different value leads to a fresh scan of the drive at Settings.DevicePath.
            var device = context.DownloadDeviceInformation?.GetType().FullName == "QuadeZo.QuadeZo.A1.A1PortableDeviceInformation"
                ? context.DownloadDeviceInformation
                : ConsoleDeviceUtilities.ScanDrive(context, context.Settings.DevicePath);

            // The error is printed even when the workspace fallback below then succeeds, so output
            // can hold both the error line and recording info.
            if (device == null)
            {
                context.WriteToConsole("Error reading device data. Device might be ejected or have a corrupted file system.");                               
            }

            // Device data takes priority; the workspace recording is used only when no device was
            // read, and false is returned when neither is available.
            if (device != null)
                WriteOutDeviceInfo(context, device);
            else if (context.Workspace != null && context.Workspace.IsLoaded)
                WriteOutRecordingInfo(context, context.Workspace.Recording.Info);
            else
                return Task.FromResult(false);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Builds a download device from the description so that its recording periods, recording
        /// id, template and subject info can be read. Lines are collected in a fixed order:
        /// recording lines (or a warning when there are no recording periods), device properties,
        /// the oximeter line, then subject lines. Nothing reaches the console until every line has
        /// been gathered.
        /// </summary>
        void WriteOutDeviceInfo(ILorvitorCommandContext context, DownloadDeviceInformation device)
        {
            var downloadDevice = ConsoleDeviceUtilities.CreateDownloadDevice(context, device);
            
            var lines = new List<string>();
            if (downloadDevice.RecordingPeriods.IsEmpty)
            {
                lines.Add("Warning, No Recording Found on device!");  
            }
            else
            {
              lines.AddRange(GetRecordingLines(downloadDevice));  
            }
            lines.AddRange(GetDevicePropertiesLines(device));
            lines.AddRange(GetBlueToothLines(downloadDevice, device.Id));

            // For the device id tested here, when the download device has no subject info, the
            // subject info comes from an application scan instead. The configured device path is
            // scanned first, then the path in the device's Path property if that scan returns
            // nothing, and only the first result is used. For other ids, subject lines come from
            // the download device, and none are written when it has no subject info.
            if (device.Id.Equals("TelmeTec.T3Device") && downloadDevice.SubjectInfo == null)
            {
                IScanResult[] results = context.Application.Scan(context.Settings.DevicePath);
                if (results.Length == 0)
                {
                    // ToString is called on the stored property value, so that value must be
                    // non-null at this point.
                    var path = device.Properties["Path"].ToString();
                    results = context.Application.Scan(path);
                }

                if (results.Length > 0)
                {
                    lines.AddRange(GetPatientInfoLines(results[0].Info.SubjectInfo));
                }
            }
            else if(downloadDevice.SubjectInfo != null)
            {
                lines.AddRange(GetPatientInfoLines(downloadDevice.SubjectInfo));
            }

            foreach (var line in lines)
            {
                context.WriteToConsole(line);
            }
        }      

        /// <summary>
        /// Returns one key=value line per standard subject field in a fixed order, followed by one
        /// line per custom field present. A null subject yields an empty list, while empty values
        /// still produce a line ending in the equals sign.
        /// </summary>
        private IEnumerable<string> GetPatientInfoLines(ISubjectInfo subjectInfo)
        {
            List<string> lines = new List<string>();

            if (subjectInfo == null)
                return lines;

            var firstName = $"SubjectFirstName={subjectInfo.FirstName}";
            var middleName = $"SubjectMiddleName={subjectInfo.MiddleName}";
            var lastName = $"SubjectLastName={subjectInfo.LastName}";
            var id = $"SubjectID={subjectInfo.ID}";
            var socialSec = $"SubjectSocialSecurity={subjectInfo.SocialSecurity}";
            // A missing date of birth prints an empty value rather than dropping the line.
            var dob = subjectInfo.DateOfBirth.HasValue ? subjectInfo.DateOfBirth.Value.ToCompactISOString() : string.Empty;
            var dobString = $"SubjectDOB={dob}";
            var gender = $"SubjectGender={ subjectInfo.Gender }";
            // Height is multiplied by 100 before printing, and a negative height or weight is
            // treated as unknown and printed empty. The invariant culture keeps a period as the
            // decimal separator, so a stored height of 1.75 prints as SubjectHeight=175.
            var height = 100d * subjectInfo.Height;
            var heightString = $"SubjectHeight={ (subjectInfo.Height < 0 ? string.Empty : height.ToString(System.Globalization.CultureInfo.InvariantCulture)) }";
            var weight = $"SubjectWeight={ (subjectInfo.Weight < 0 ? string.Empty : subjectInfo.Weight.ToString(System.Globalization.CultureInfo.InvariantCulture)) }";
            var address = $"SubjectAddress={subjectInfo.Address}";
            var city = $"SubjectCity={subjectInfo.City}";
            var state = $"SubjectState={subjectInfo.State}";
            var postalCode = $"SubjectPostalCode={subjectInfo.PostalCode}";
            var phone = $"SubjectPhone={subjectInfo.Phone}";
            var email = $"SubjectEmail={subjectInfo.Email}";

            lines.Add(firstName);
            lines.Add(middleName);
            lines.Add(lastName);
            lines.Add(id);
            lines.Add(socialSec);
            lines.Add(dobString);
            lines.Add(gender);
            lines.Add(heightString);
            lines.Add(weight);
            lines.Add(address);
            lines.Add(city);
            lines.Add(state);
            lines.Add(postalCode);
            lines.Add(phone);
            lines.Add(email);

            // Walks every field template but prints only the fields the subject actually holds for
            // that template's PropertyID, keyed by PropertyID.
            var templates = subjectInfo.CustomFields.AllFieldTemplates();
            foreach (var template in templates)
            {
                IPatientField field = subjectInfo.CustomFields.FindField(template.PropertyID);
                if (field != null)
                {
                    lines.Add($"{field.PropertyID}={field.Value}");
                }
            }

            return lines;
        }

        /// <summary>
        /// Produces at most one line, taken from the first SPP channel of the recording template. A
        /// missing template, an empty SPP channel list or a null first channel yields no lines.
        /// </summary>
        private IEnumerable<string> GetBlueToothLines(IDownloadDevice downloadDevice, string deviceType)
        {
            List<string> lines = new List<string>();
            if (downloadDevice.RecordingTemplate == null)
            {
              return lines;
            }
            if (downloadDevice.RecordingTemplate.SPPChannels.Count <= 0)
            {
              return lines;
            }

            SPPTemplate sppChannel = downloadDevice.RecordingTemplate.SPPChannels.FirstOrDefault();
            if (sppChannel == null)
            {
                return lines;
            }

            // The device id decides which value is printed: the first id gives the channel's
            // DeviceSerial, the next three give its BluetoothID, and any other id adds nothing.
            switch (deviceType)
            {
                case "TelmeTec.T3Device":
                    var sppOximeterChannel = $"DeviceOximeterSerial={sppChannel.DeviceSerial}";
                    lines.Add(sppOximeterChannel);
                    break;
                case "TelmeTec.T3SDevice":
                case "TelmeTec.A1Device":
                case "TelmeTec.A1SDevice":
                    var sppOximeterChannelAddr = $"DeviceOximeterAddress={sppChannel.BluetoothID}";
                    lines.Add(sppOximeterChannelAddr);
                    break;
            }

            return lines;
        }

        /// <summary>
        /// These four lines come from the device description alone and are written whether or not a
        /// recording exists.
        /// </summary>
        private IEnumerable<string> GetDevicePropertiesLines(DownloadDeviceInformation downloadDeviceInformation)
        {
            var serial = $"DeviceSerial={downloadDeviceInformation.Serial}";
            var version = $"DeviceVersion={downloadDeviceInformation.HardwareVersion}";
            var firmwareVersion = $"DeviceFirmwareVersion={downloadDeviceInformation.FirmwareVersion}";
            var typeName = $"DeviceType={downloadDeviceInformation.TypeName}";
            return new List<string>() { serial, version, firmwareVersion, typeName };
        }

        /// <summary>
        /// A null recording id becomes empty. The start is the From of the first recording period
        /// in compact ISO form, or empty when there are no periods. Status is fixed to Successful
        /// and tags are left empty here.
        /// </summary>
        private IEnumerable<string> GetRecordingLines(IDownloadDevice downloadDevice)
        {
            var id = !string.IsNullOrEmpty(downloadDevice.RecordingID) ? downloadDevice.RecordingID : string.Empty;
            var startDate = !downloadDevice.RecordingPeriods.IsEmpty
            ? downloadDevice.RecordingPeriods.First.From.ToCompactISOString()
            : string.Empty;
            var status = "Successful";
            var recording_line = $"RecordingId={id}";
            var startDate_line = $"RecordingStart={startDate}";
            var status_line = $"RecordingStatus={status}";
            var tags_line = $"RecordingTags=";
            return new List<string>() { recording_line, startDate_line, status_line, tags_line };
        }

        /// <summary>
        /// Writes line by line from the loaded recording's info, using the same key names as the
        /// device path but in a different order: recording, device, then subject. DeviceInfo and
        /// SubjectInfo are dereferenced directly, so both must be non-null.
        /// </summary>
        void WriteOutRecordingInfo(ILorvitorCommandContext context, IRecordingInfo info)
        {
            context.WriteToConsole("RecordingID=" + info.RecID);
            context.WriteToConsole("RecordingStart=" + (info.RecordingStart.HasValue
                ? info.RecordingStart.Value.ToCompactISOString()
                : "" ));
            context.WriteToConsole("RecordingTags=" + info.RecordingTags);
            context.WriteToConsole("RecordingStatus=" + info.Status.ToString());

            context.WriteToConsole("DeviceSerial=" + info.DeviceInfo.Serial);
            // The oximeter serial line appears only when a serial is present; the device path
            // instead gets it from the SPP channel.
            if (!string.IsNullOrEmpty(info.DeviceInfo.OximeterSerial))
            {
              context.WriteToConsole("DeviceOximeterSerial=" + info.DeviceInfo.OximeterSerial);
            }
            context.WriteToConsole("DeviceVersion=" + info.DeviceInfo.Version);
            context.WriteToConsole("DeviceFirmwareVersion=" + info.DeviceInfo.FirmwareVersion);

            context.WriteToConsole("SubjectFirstName=" + info.SubjectInfo.FirstName);
            context.WriteToConsole("SubjectMiddleName=" + info.SubjectInfo.MiddleName);
            context.WriteToConsole("SubjectLastName=" + info.SubjectInfo.LastName);
            context.WriteToConsole("SubjectID=" + info.SubjectInfo.ID);
            context.WriteToConsole("SubjectSocialSecurity=" + info.SubjectInfo.SocialSecurity);
            context.WriteToConsole("SubjectDOB=" + (info.SubjectInfo.DateOfBirth.HasValue 
                ? info.SubjectInfo.DateOfBirth.Value.ToCompactISOString()
                : string.Empty));
            context.WriteToConsole($"SubjectGender={ info.SubjectInfo.Gender }");

            // Uses the same multiply-by-100 and negative-as-unknown rules as GetPatientInfoLines,
            // so both paths print identical height and weight text.
            var height = 100d * info.SubjectInfo.Height;
            context.WriteToConsole("SubjectHeight=" + (info.SubjectInfo.Height < 0 ? string.Empty : height.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            context.WriteToConsole("SubjectWeight=" + (info.SubjectInfo.Weight < 0 ? string.Empty : info.SubjectInfo.Weight.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            context.WriteToConsole("SubjectAddress=" + info.SubjectInfo.Address);
            context.WriteToConsole("SubjectCity=" + info.SubjectInfo.City);
            context.WriteToConsole("SubjectState=" + info.SubjectInfo.State);
            context.WriteToConsole("SubjectPostalCode=" + info.SubjectInfo.PostalCode);
            context.WriteToConsole("SubjectPhone=" + info.SubjectInfo.Phone);
            context.WriteToConsole("SubjectEmail=" + info.SubjectInfo.Email);

            // As in GetPatientInfoLines, only custom fields that actually exist for a template are
            // printed.
            var templates = info.SubjectInfo.CustomFields.AllFieldTemplates();
            foreach (var template in templates)
            {
                IPatientField field = info.SubjectInfo.CustomFields.FindField(template.PropertyID);
                if (field != null)
                {
                    context.WriteToConsole($"{field.PropertyID}={field.Value}");
                }
            }
        }
    }
}
