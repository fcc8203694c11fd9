#pragma warning disable 1591

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.ComponentModel.Design;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public partial class setLedStatus {
        
        private bool enableField;
        
        /// <remarks/>
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public partial class setLedStatusResponse {
        
        private OperationResultType resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class setLedStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal setLedStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public setLedStatusResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((setLedStatusResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public partial class startFgTherapyResponse {
        
        private string operationModeField;
        
        private OperationResultType resultField;
        
        /// <remarks/>
        public string OperationMode {
            get {
                return this.operationModeField;
            }
            set {
                this.operationModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class startFgTherapyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal startFgTherapyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public startFgTherapyResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((startFgTherapyResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public partial class stopFgTherapyResponse {
        
        private string operationModeField;
        
        private OperationResultType resultField;
        
        /// <remarks/>
        public string OperationMode {
            get {
                return this.operationModeField;
            }
            set {
                this.operationModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class stopFgTherapyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal stopFgTherapyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public stopFgTherapyResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((stopFgTherapyResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    public partial class testAnalogOutputsResponse {
        
        private bool testingField;
        
        private OperationResultType resultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool testing {
            get {
                return this.testingField;
            }
            set {
                this.testingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class testAnalogOutputsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal testAnalogOutputsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public testAnalogOutputsResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((testAnalogOutputsResponse)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
