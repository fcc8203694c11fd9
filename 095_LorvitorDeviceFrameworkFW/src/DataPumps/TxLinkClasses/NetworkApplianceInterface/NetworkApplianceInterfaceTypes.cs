using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface {

    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class setFgAlarmSettingsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setFgAlarmSettingsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setFgAlarmSettingsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setFgAlarmSettingsResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    public class setFgAlarmSettingsResponse {
        private OperationResultType resultField;

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DebuggerStepThrough]
    public class setFgDateTime {
        private DateTime dateTimeField;

        public DateTime DateTime {
            get { return this.dateTimeField; }
            set { this.dateTimeField = value; }
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public class setFgDateTimeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setFgDateTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setFgDateTimeResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setFgDateTimeResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DebuggerStepThrough]
    public class setFgDateTimeResponse {
        private OperationResultType resultField;

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public class setFgDateTimeStr {
        private string dateTimeStrField;

        public string DateTimeStr {
            get { return this.dateTimeStrField; }
            set { this.dateTimeStrField = value; }
        }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public class setFgDateTimeStrCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setFgDateTimeStrCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setFgDateTimeResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setFgDateTimeResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    public class setFgDefaults {
        private ParamGroupType fgSettingField;

        public ParamGroupType FgSetting {
            get { return this.fgSettingField; }
            set { this.fgSettingField = value; }
        }
    }

    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class setFgDefaultsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setFgDefaultsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setFgDefaultsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setFgDefaultsResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class setFgDefaultsResponse {
        private ParamGroupType errorField;
        private ParamGroupType fgSettingField;
        private OperationResultType resultField;

        public ParamGroupType Error {
            get { return this.errorField; }
            set { this.errorField = value; }
        }

        public ParamGroupType FgSetting {
            get { return this.fgSettingField; }
            set { this.fgSettingField = value; }
        }

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class setFgSettings {
        private ParamGroupType fgSettingField;

        public ParamGroupType FgSetting {
            get { return this.fgSettingField; }
            set { this.fgSettingField = value; }
        }
    }

    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class setFgSettingsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setFgSettingsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setFgSettingsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setFgSettingsResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DesignerCategory("code")]
    public class setFgSettingsResponse {
        private ParamGroupType appliedField;
        private ParamGroupType errorField;
        private OperationResultType resultField;

        public ParamGroupType Applied {
            get { return this.appliedField; }
            set { this.appliedField = value; }
        }

        public ParamGroupType Error {
            get { return this.errorField; }
            set { this.errorField = value; }
        }

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DebuggerStepThrough]
    public class setInterfaceVersion {
        private string wsdlVersionField;

        [XmlElement(DataType = "integer")]
        public string WsdlVersion {
            get { return this.wsdlVersionField; }
            set { this.wsdlVersionField = value; }
        }
    }

    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class setInterfaceVersionCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setInterfaceVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setInterfaceVersionResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setInterfaceVersionResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    public class setInterfaceVersionResponse {
        private string currentVersionSupportedField;
        private string latestVersionSupportedField;
        private OperationResultType resultField;
        private SetVersionResultType setVersionResultField;
        private string sWVersionField;

        [XmlElement(DataType = "integer")]
        public string CurrentVersionSupported {
            get { return this.currentVersionSupportedField; }
            set { this.currentVersionSupportedField = value; }
        }

        [XmlElement(DataType = "integer")]
        public string LatestVersionSupported {
            get { return this.latestVersionSupportedField; }
            set { this.latestVersionSupportedField = value; }
        }

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }

        public SetVersionResultType SetVersionResult {
            get { return this.setVersionResultField; }
            set { this.setVersionResultField = value; }
        }

        public string SWVersion {
            get { return this.sWVersionField; }
            set { this.sWVersionField = value; }
        }
    }











}
