using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace NetworkApplianceInterface {

    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DebuggerStepThrough]
    public class setLedStatus {
        private bool enableField;

        public bool Enable {
            get { return this.enableField; }
            set { this.enableField = value; }
        }
    }

    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class setLedStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal setLedStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public setLedStatusResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (setLedStatusResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    public class setLedStatusResponse {
        private OperationResultType resultField;

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public class SlowStreamDataType {
        private string ms_incField;
        private StreamDataRowType[] rowField;
        private string signalsField;
        private DateTime startField;

        [XmlAttribute(DataType = "integer")]
        public string ms_inc {
            get { return this.ms_incField; }
            set { this.ms_incField = value; }
        }

        [XmlElement("Row")]
        public StreamDataRowType[] Row {
            get { return this.rowField; }
            set { this.rowField = value; }
        }

        [XmlAttribute]
        public string signals {
            get { return this.signalsField; }
            set { this.signalsField = value; }
        }

        [XmlAttribute]
        public DateTime start {
            get { return this.startField; }
            set { this.startField = value; }
        }
    }

    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class startFgTherapyCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal startFgTherapyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public startFgTherapyResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (startFgTherapyResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DesignerCategory("code")]
    public class startFgTherapyResponse {
        private string operationModeField;
        private OperationResultType resultField;

        public string OperationMode {
            get { return this.operationModeField; }
            set { this.operationModeField = value; }
        }

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class stopFgTherapyCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal stopFgTherapyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public stopFgTherapyResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (stopFgTherapyResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public class stopFgTherapyResponse {
        private string operationModeField;
        private OperationResultType resultField;

        public string OperationMode {
            get { return this.operationModeField; }
            set { this.operationModeField = value; }
        }

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.resmed.com.au/WebService/")]
    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public class StreamDataRowType {
        private string indexField;
        private string msStartOffsetField;
        private string valueField;

        [XmlAttribute(DataType = "integer")]
        public string index {
            get { return this.indexField; }
            set { this.indexField = value; }
        }

        [XmlAttribute(DataType = "integer")]
        public string msStartOffset {
            get { return this.msStartOffsetField; }
            set { this.msStartOffsetField = value; }
        }

        [XmlText]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    [DesignerCategory("code")]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    public class testAnalogOutputsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal testAnalogOutputsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState) {
            this.results = results;
        }

        public testAnalogOutputsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return (testAnalogOutputsResponse)this.results[0];
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.42")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://www.resmed.com.au/WebService/")]
    [DesignerCategory("code")]
    public class testAnalogOutputsResponse {
        private OperationResultType resultField;
        private bool testingField;

        [XmlAttribute]
        public OperationResultType result {
            get { return this.resultField; }
            set { this.resultField = value; }
        }

        [XmlAttribute]
        public bool testing {
            get { return this.testingField; }
            set { this.testingField = value; }
        }
    }
}
