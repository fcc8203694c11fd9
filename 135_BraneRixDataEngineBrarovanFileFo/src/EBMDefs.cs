namespace BraneRix.DataEngine.BrarovanFileFormat
{
    /// <summary>
    /// Definition of internal record-IDs etc in Brarovan data files.<para/>
    /// Newer EBM files contain all the data in native format but we are providing meaning
    /// full names to the primary identifiers already now to lower the effort of supporting
    /// them in the future.
    /// </summary>
    public class EBMDefs
    {
        #region brarovan data records
        /// <summary>
        /// The magic ID for Data Chunks holding actual signal samples.
        /// </summary>
        public const uint BrarovanData = 32u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding a GUID marking signals Data related to a certain Recording.<para/>
        /// </summary>
        public const uint BrarovanDataGuid = 48u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding a GUID marking a specific Recording.<para/>
        /// </summary>
        public const uint BrarovanRecordingGuid = 64u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding ribbon and data version information.
        /// </summary>
        public const uint BrarovanVersion = 128u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the initial file header to mark it as a proper ribbon session file.
        /// </summary>
        public const uint BrarovanHeader = 129u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding date and time information to mark the start of signal data.
        /// </summary>
        public const uint BrarovanTime = 132u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding signal channel descriptions as raw values.
        /// </summary>
        public const uint BrarovanChannel = 133u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the raw sampling rate.
        /// </summary>
        public const uint BrarovanSamplingRate = 134u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the gain from unit to fixed point value.
        /// </summary>
        public const uint BrarovanUnitGain = 135u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the number of sessions that make up the signal this file belongs to.
        /// </summary>
        public const uint BrarovanSessionCount = 136u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the unrounded sampling rate.
        /// </summary>
        public const uint BrarovanDoubleSamplingRate = 137u;

        /// <summary>
        /// The magic ID for Subrecord Chunks describing the sample rate correction.
        /// </summary>
        public const uint BrarovanRateCorrection = 138u;

        /// <summary>
        /// The magic ID for Subrecord chunks holding the range of raw values.
        /// </summary>
        public const uint BrarovanRawRange = 139u;

        /// <summary>
        /// The magic ID for Subrecord chunks holding the range of physical transformed values.
        /// </summary>
        public const uint BrarovanTransformRange = 140u;

        /// <summary>
        /// Same as BrarovanChannel, but for 32bit values.
        /// </summary>
        public const uint BrarovanChannel32 = 141u;

        /// <summary>
        /// The magic ID for Subrecord chunks holding the channel name.
        /// </summary>
        public const uint BrarovanChannelName = 144u;

        /// <summary>
        /// The magic ID for Subrecord chunks holding the mask for unused high bits in 16bit values.
        /// </summary>
        public const uint BrarovanDataMask16bit = 149u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the information that data samples are signed numbers.
        /// </summary>
        public const uint BrarovanSignedData = 150u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding calibration polynomial function details.
        /// </summary>
        public const uint BrarovanCalibrationFunction = 152u;

        /// <summary>
        /// The magic ID for Subrecord Chunks for calibration function details.
        /// </summary>
        public const uint BrarovanCalibrationUnit = 153u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding calibration points, i.e. fixed values for a measurement/calibration setup that can be used in conversations etc.
        /// </summary>
        public const uint BrarovanCalibrationPoint = 154u;

        /// <summary>
        /// The magic ID for Subrecord Chunks defining an event.
        /// </summary>
        public const uint BrarovanEvent = 160u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the device serial number.
        /// </summary>
        public const uint BrarovanDeviceSerialNumber = 192u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the device type.
        /// </summary>
        public const uint BrarovanDeviceType = 193u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the subject name.
        /// </summary>
        public const uint BrarovanSubjectName = 208u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the subject id.
        /// </summary>
        public const uint BrarovanSubjectID = 209u;

        /// <summary>
        /// The magic ID for Subrecord Chunks describing the subject groups.
        /// </summary>
        public const uint BrarovanSubjectGroup = 210u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the subject attendant.
        /// </summary>
        public const uint BrarovanSubjectAttendant = 211u;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding signal unit filter settings.
        /// </summary>
        public const uint BrarovanFilterSettings = 224u;

        /// <summary>
        /// The magic ID for Subrecord Chunks defining an invalid section.
        /// </summary>
        public const uint BrarovanInvalidSection = 255u;

        #endregion
        #region reseach what data records

        /// <summary>
        /// Signal base ID - all signal related info is marked within this category.
        /// </summary>
        public const uint SensorBase = 0x02000000U;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the sensor type.
        /// </summary>
        public const uint SensorSignaltype = 0x020000A0U;

        #endregion
        #region reseach who (and what) data records

        /// <summary>
        /// Input base ID - all input related info is marked within this category.
        /// </summary>
        public const uint InputBase = 0x03000000U;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the reference ID.
        /// </summary>
        public const uint InputReference = 0x03000070U;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the signal main type group name.
        /// </summary>
        public const uint InputMainType = 0x03000072U;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding the signal sub type group name.
        /// </summary>
        public const uint InputSubType = 0x03000074U;

        /// <summary>
        /// The magic ID for Subrecord Chunks holding input comments.
        /// </summary>
        public const uint InputComment = 0x03000080U;

        #endregion
        #region reseach what data records

        /// <summary>
        /// What base Input base ID - all what related info is marked within this category.
        /// </summary>
        public const uint WhatBase = 0x04000000U;

        /// <summary>
        /// The magic ID for Subrecord Chunks that contain all comments relating to a items in a what file.
        /// </summary>
        public const uint WhatComment = 0x04000020U;

        #endregion

        /// <summary>
        /// The text marking the start of an Brarovan data file.
        /// </summary>
        public const string BrarovanHeaderMark = "Brarovan data file";

        /// <summary>
        /// Marks a recording whose size is not known.
        /// </summary>
        public const uint BrarovanUnknownRecordingSize = 4294967295u;

        /// <summary>
        /// The file type name of Brarovan data files.
        /// </summary>
        public const string BrarovanTypeName = "EBM";

        /// <summary>
        /// Get a readable name for a record ID.
        /// </summary>
        public static string RecodrIdToString(uint recId)
        {
            // Turns a record ID into a readable name for display. Each of the constants above has
            // its own case, and any other value falls through to the default case.
            switch (recId)
            {
                // Data chunks (ID 32) carry the raw samples. All the other IDs below mark
                // subrecords that describe them.
                case BrarovanData:
                    return StringTable.Lookup(-1892566556);
                case BrarovanDataGuid:
                    return StringTable.Lookup(-1892566540);
                case BrarovanRecordingGuid:
                    return StringTable.Lookup(-1892566584);
                case BrarovanVersion:
                    return StringTable.Lookup(-1892566623);
                case BrarovanHeader:
                    return StringTable.Lookup(-1892566604);
                case BrarovanTime:
                    return StringTable.Lookup(-1892566650);
                case BrarovanChannel:
                    return StringTable.Lookup(-1892566634);
                case BrarovanSamplingRate:
                    return StringTable.Lookup(-1892566679);
                case BrarovanUnitGain:
                    return StringTable.Lookup(-1892566719);
                case BrarovanSessionCount:
                    return StringTable.Lookup(-1892566699);
                case BrarovanDoubleSamplingRate:
                    return StringTable.Lookup(-1892566739);
                case BrarovanRateCorrection:
                    return StringTable.Lookup(-1892566773);
                case BrarovanRawRange:
                    return StringTable.Lookup(-1892566811);
                case BrarovanTransformRange:
                    return StringTable.Lookup(-1892566791);
                case BrarovanChannel32:
                    return StringTable.Lookup(-1892566829);
                case BrarovanChannelName:
                    return StringTable.Lookup(-1892566872);
                case BrarovanDataMask16bit:
                    return StringTable.Lookup(-1892566849);
                case BrarovanSignedData:
                    return StringTable.Lookup(-1892566888);
                case BrarovanCalibrationFunction:
                    return StringTable.Lookup(-1892566930);
                case BrarovanCalibrationUnit:
                    return StringTable.Lookup(-1892566963);
                case BrarovanCalibrationPoint:
                    return StringTable.Lookup(-1892567000);
                case BrarovanEvent:
                    return StringTable.Lookup(-1892567036);
                case BrarovanDeviceSerialNumber:
                    return StringTable.Lookup(-1892567019);
                case BrarovanDeviceType:
                    return StringTable.Lookup(-1892566029);
                case BrarovanSubjectName:
                    return StringTable.Lookup(-1892566071);
                case BrarovanSubjectID:
                    return StringTable.Lookup(-1892566112);
                case BrarovanSubjectGroup:
                    return StringTable.Lookup(-1892566091);
                case BrarovanSubjectAttendant:
                    return StringTable.Lookup(-1892566131);
                case BrarovanFilterSettings:
                    return StringTable.Lookup(-1892566167);
                case BrarovanInvalidSection:
                    return StringTable.Lookup(-1892566205);
                // The base IDs 0x02000000, 0x03000000 and 0x04000000 get names of their own, so a
                // bare category ID still reads as a name.
                case SensorBase:
                    return StringTable.Lookup(-1892566179);
                case SensorSignaltype:
                    return StringTable.Lookup(-1892566226);
                case InputBase:
                    return StringTable.Lookup(-1892566267);
                case InputReference:
                    return StringTable.Lookup(-1892566251);
                case InputMainType:
                    return StringTable.Lookup(-1892566294);
                case InputSubType:
                    return StringTable.Lookup(-1892566274);
                case InputComment:
                    return StringTable.Lookup(-1892566319);
                case WhatBase:
                    return StringTable.Lookup(-1892566364);
                case WhatComment:
                    return StringTable.Lookup(-1892566349);
                // Unknown IDs are printed as a decimal number, so this method never fails and
                // never returns null.
                default:
                    return recId.ToString();
            }
        }
    }
}
