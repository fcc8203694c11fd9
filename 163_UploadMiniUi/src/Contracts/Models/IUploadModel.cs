/*
 * Describes a recording to upload: its identifiers, an editable medical record, a temporary
 * storage folder and conversion to an UploadEntry.
 */
using Lorvitor.ComponentModel;

namespace UploadMiniUi.Contracts.Models;

public interface IUploadModel
{
    string RecordingId { get; }
    string DeviceSerialNumber { get; }
    string RecordingSerialId { get; }
    string MedicalRecord { get; set; }
    string TemporaryStoragePath { get; }

    public UploadEntry ToDatabaseEntry();
}
