namespace Lorvitor.PriraRa
{
    /// <summary>
    /// Names of the Lorvitor format: the three signature bytes every .bin file starts with (see
    /// LorvitorWriter.WriteHeader) and the custom-property keys the loaders fill from header tags.
    /// </summary>
    public static class AES
    {
        public const string LORVITOR = "LOR";

        public static class CustomTags
        {
            public const string ORIGINAL_HASH = "ORIGINAL_HASH";
            public const string FORMAT_VERSION = "FORMAT_VERSION";
            public const string SNORECORD = "SNORECORD";
            public const string CUST_ID = "CUST_ID";
            public const string SITE_ID = "SITE_ID";
            public const string STUDY_ID = "STUDY_ID";
            public const string SUB_ID = "SUB_ID";
            public const string SESSION_ID = "SESSION_ID";
            public const string NOTES = "NOTES";
            public const string DEVICE_TYPE = "DEVICE_TYPE";
            public const string SETTINGS_PROFILE_NAME = "SETTINGS_PROFILE_NAME";
            public const string EXTENDED_INT_PROPERTY = "EXTENDED_INT_PROPERTY";
            public const string EXTENDED_STRING_PROPERTY = "EXTENDED_STRING_PROPERTY";
        }
    }
}
