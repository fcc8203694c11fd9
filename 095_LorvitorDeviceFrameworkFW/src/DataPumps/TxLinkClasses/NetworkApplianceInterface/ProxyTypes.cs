// The TxLink SOAP proxies' types that the generated proxies lack, written from their callers.
namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Every response type below carries this enum as its result attribute. XmlSerializer writes
    /// and reads members by name, so renaming one changes the wire value. A response whose result
    /// attribute is absent keeps the default, which is the first member, OK.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum OperationResultType { OK, Error }

    /// <summary>
    /// openPortResponse returns this in OpenResult alongside its separate OperationResultType
    /// result. A caller therefore checks both values to tell a refused open from a failed call.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum OpenResultType { OK, TooManyConnections, Error }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum SetVersionResultType { OK, Error }

    /// <summary>
    /// Enum members travel as their names, so reordering the members leaves the XML unchanged, but
    /// renaming any of them breaks matching against the service's text.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum EventInfoType { Event, Alarm }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum AlarmPriorityType { Low, Medium, High }

    /// <summary>
    /// As with the other enums here, an incoming value that matches no member name makes
    /// XmlSerializer throw while deserializing, instead of yielding a default.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum AnalogChannelType { Channel1, Channel2 }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum AnalogLevelType { Low, High }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public enum TriggerValueType { Spontaneous, Timed }

    /// <summary>
    /// Has no members, so XmlSerializer writes it as an empty element and skips any child content
    /// when reading. setAnalogSettingsResponse.Setting therefore arrives as an empty object
    /// whatever the service sent.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class AnalogSettingType { }

    /// <summary>
    /// These empty request and response classes serialize the same way as AnalogSettingType. Only
    /// their element names and namespace reach the wire, and any returned child data is not kept.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgSettings { }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgSettingsResponse { }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgDetailsResponse { }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgProfileInfoResponse { }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgDefaultsResponse { }

    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgDateTimeResponse { }

    /// <summary>The buffered data since the last poll: the slow, fast and breath streams, the events and the settings.</summary>
    [Serializable]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    public class getFgBufferedDataResponse
    {
        /// <summary>
        /// SlowData and BreathData share SlowStreamDataType, so both elements are read with the
        /// same shape. Only the element name tells them apart.
        /// </summary>
        public SlowStreamDataType SlowData { get; set; }
        public FastStreamDataType FastData { get; set; }
        public SlowStreamDataType BreathData { get; set; }
        /// <summary>
        /// Each array entry is read from and written as an Event child inside the Events wrapper.
        /// With IsNullable false, a null entry is written as nothing rather than as an xsi:nil
        /// element.
        /// </summary>
        [XmlArrayItem("Event", IsNullable = false)]
        public EventType[] Events { get; set; }
        public ParamGroupType Settings { get; set; }
        /// <summary>
        /// Written as an attribute on the response element, not as a child element.
        /// </summary>
        [XmlAttribute]
        public OperationResultType result { get; set; }
        [XmlAttribute]
        public DateTime currentTime { get; set; }
        /// <summary>
        /// This follows XmlSerializer's Specified pattern. currentTime is written only while this
        /// is true, and it is set to true on reading when the attribute is present. If it stays
        /// false, currentTime reads as DateTime.MinValue and should not be trusted.
        /// </summary>
        [XmlIgnore]
        public bool currentTimeSpecified { get; set; }
        [XmlAttribute]
        public DateTime startTime { get; set; }
        /// <summary>
        /// This plays the same role for startTime: check it before using startTime from a response.
        /// </summary>
        [XmlIgnore]
        public bool startTimeSpecified { get; set; }
        [XmlAttribute]
        public bool dataOverflowed { get; set; }
        [XmlAttribute]
        public bool moreData { get; set; }
        /// <summary>
        /// xs:integer has no size limit, so the serializer maps it to string. A caller must parse
        /// this value itself, and it may not fit an int.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string msNextPollDue { get; set; }
    }

    /// <summary>
    /// Unlike the completed-event args that carry a Result property, this class exposes only the
    /// base class's Error, Cancelled and UserState. A handler cannot read response data through it.
    /// </summary>
    public class getFgStatisticsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        /// <summary>
        /// Takes the same four arguments as the other completed-event args, which lets it be built
        /// the same way. Only the last three reach the base class.
        /// </summary>
        internal getFgStatisticsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class getFgSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal getFgSettingsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class getFgProfileInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal getFgProfileInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class getFgDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal getFgDetailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class getFgDefaultsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal getFgDefaultsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    public class getFgDateTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal getFgDateTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Each delegate here is the handler signature for one asynchronous proxy operation. It pairs
    /// with the matching CompletedEventArgs type, whose Result rethrows the call's error before
    /// returning the response.
    /// </summary>
    public delegate void closePortCompletedEventHandler(object sender, closePortCompletedEventArgs e);

    public delegate void driveAnalogOutputCompletedEventHandler(object sender, driveAnalogOutputCompletedEventArgs e);

    public delegate void getAnalogSettingsCompletedEventHandler(object sender, getAnalogSettingsCompletedEventArgs e);

    public delegate void getDetailsCompletedEventHandler(object sender, getDetailsCompletedEventArgs e);

    public delegate void getFgAlarmSettingsCompletedEventHandler(object sender, getFgAlarmSettingsCompletedEventArgs e);

    /// <summary>
    /// These args are the path by which the buffered-data response reaches a handler. They read the
    /// response from the first element of the results array.
    /// </summary>
    public delegate void getFgBufferedDataCompletedEventHandler(object sender, getFgBufferedDataCompletedEventArgs e);

    public delegate void getFgDateTimeCompletedEventHandler(object sender, getFgDateTimeCompletedEventArgs e);

    public delegate void getFgDefaultsCompletedEventHandler(object sender, getFgDefaultsCompletedEventArgs e);

    public delegate void getFgDetailsCompletedEventHandler(object sender, getFgDetailsCompletedEventArgs e);

    public delegate void getFgProfileInfoCompletedEventHandler(object sender, getFgProfileInfoCompletedEventArgs e);

    public delegate void getFgSettingsCompletedEventHandler(object sender, getFgSettingsCompletedEventArgs e);

    public delegate void getFgStatisticsCompletedEventHandler(object sender, getFgStatisticsCompletedEventArgs e);

    public delegate void getFgStatusCompletedEventHandler(object sender, getFgStatusCompletedEventArgs e);

    public delegate void openPortCompletedEventHandler(object sender, openPortCompletedEventArgs e);

    public delegate void restoreFgDefaultsCompletedEventHandler(object sender, restoreFgDefaultsCompletedEventArgs e);

    public delegate void setAnalogSettingsCompletedEventHandler(object sender, setAnalogSettingsCompletedEventArgs e);

    public delegate void setFgActiveProfileCompletedEventHandler(object sender, setFgActiveProfileCompletedEventArgs e);

    public delegate void setFgAlarmSettingsCompletedEventHandler(object sender, setFgAlarmSettingsCompletedEventArgs e);

    public delegate void setFgDateTimeCompletedEventHandler(object sender, setFgDateTimeCompletedEventArgs e);

    public delegate void setFgDateTimeStrCompletedEventHandler(object sender, setFgDateTimeStrCompletedEventArgs e);

    public delegate void setFgDefaultsCompletedEventHandler(object sender, setFgDefaultsCompletedEventArgs e);

    public delegate void setFgSettingsCompletedEventHandler(object sender, setFgSettingsCompletedEventArgs e);

    public delegate void setInterfaceVersionCompletedEventHandler(object sender, setInterfaceVersionCompletedEventArgs e);

    public delegate void setLedStatusCompletedEventHandler(object sender, setLedStatusCompletedEventArgs e);

    public delegate void startFgTherapyCompletedEventHandler(object sender, startFgTherapyCompletedEventArgs e);

    public delegate void stopFgTherapyCompletedEventHandler(object sender, stopFgTherapyCompletedEventArgs e);

    /// <summary>
    /// Like every delegate in this list, it fixes the sender and args pair, so changing an args
    /// type means changing its delegate too.
    /// </summary>
    public delegate void testAnalogOutputsCompletedEventHandler(object sender, testAnalogOutputsCompletedEventArgs e);
}
