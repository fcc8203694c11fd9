using BraneRix.Cryptography;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.FileFormat
{
    /// <summary>
    /// The patient info file of a recording folder (*.npf, LorvitorDefs.FilePatientExtension): the subject's
    /// XML (SubjectInfo.ToXML) encrypted with the format's shared password (LorvitorDefs.DefaultPassword).
    /// Written by the device set-up pages, read back by the scanners and the download devices.
    /// </summary>
    public static class LorvitorPatientInfo
    {
        public static string ToEncryptedString(ISubjectInfo subjectInfo)
        {
            return Cryptographer.EncryptRijndael(((SubjectInfo)subjectInfo).ToXML(), LorvitorDefs.DefaultPassword);
        }

        public static SubjectInfo FromEncryptedString(string encrypted)
        {
            return SubjectInfo.FromXML(Cryptographer.DecryptRijndael(encrypted, LorvitorDefs.DefaultPassword));
        }
    }
}
