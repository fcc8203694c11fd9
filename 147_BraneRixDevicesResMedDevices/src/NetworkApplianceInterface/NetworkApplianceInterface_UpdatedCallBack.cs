using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NetworkApplianceInterface {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class ControlGroupType {
        private string clinicalClimateControlField;

        private string heatedTubeStatusField;

        private string humidifierControlModeField;

        private string humidifierOperatingStateField;

        private string temperatureUnitField;

        public string ClinicalClimateControl {
            get => this.clinicalClimateControlField;
            set => this.clinicalClimateControlField = value;
        }

        public string HeatedTubeStatus {
            get => this.heatedTubeStatusField;
            set => this.heatedTubeStatusField = value;
        }

        public string HumidifierControlMode {
            get => this.humidifierControlModeField;
            set => this.humidifierControlModeField = value;
        }

        public string HumidifierOperatingState {
            get => this.humidifierOperatingStateField;
            set => this.humidifierOperatingStateField = value;
        }

        public string TemperatureUnit {
            get => this.temperatureUnitField;
            set => this.temperatureUnitField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DataBind", Namespace="http://www.resmed.com.au/WebService/")]
    public class DataBind : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback closePortOperationCompleted;

        private System.Threading.SendOrPostCallback getDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgBufferedDataOperationCompleted;

        private System.Threading.SendOrPostCallback getFgDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgStatusOperationCompleted;

        private System.Threading.SendOrPostCallback openPortOperationCompleted;

        private SessionCredentials sessionCredentialsValueField;

        private System.Threading.SendOrPostCallback setInterfaceVersionOperationCompleted;

        public event closePortCompletedEventHandler closePortCompleted;

        public event getDetailsCompletedEventHandler getDetailsCompleted;

        public event getFgBufferedDataCompletedEventHandler getFgBufferedDataCompleted;

        public event getFgDetailsCompletedEventHandler getFgDetailsCompleted;

        public event getFgStatusCompletedEventHandler getFgStatusCompleted;

        public event openPortCompletedEventHandler openPortCompleted;

        public event setInterfaceVersionCompletedEventHandler setInterfaceVersionCompleted;

        public DataBind() {
            this.Url = "http://www.resmed.com.au/WebService/Data";
        }

        public System.IAsyncResult BeginclosePort(EmptyType closePort1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("closePort", new object[] {
                        closePort1}, callback, asyncState);

        public System.IAsyncResult BegingetDetails(EmptyType getDetails1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("getDetails", new object[] {
                        getDetails1}, callback, asyncState);

        public System.IAsyncResult BegingetFgBufferedData(EmptyType getFgBufferedData1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("getFgBufferedData", new object[] {
                        getFgBufferedData1}, callback, asyncState);

        public System.IAsyncResult BegingetFgDetails(EmptyType getFgDetails1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("getFgDetails", new object[] {
                        getFgDetails1}, callback, asyncState);

        public System.IAsyncResult BegingetFgStatus(EmptyType getFgStatus1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("getFgStatus", new object[] {
                        getFgStatus1}, callback, asyncState);

        public System.IAsyncResult BeginopenPort(EmptyType openPort1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("openPort", new object[] {
                        openPort1}, callback, asyncState);

        public System.IAsyncResult BeginsetInterfaceVersion(setInterfaceVersion setInterfaceVersion1, System.AsyncCallback callback, object asyncState) =>
	        BeginInvoke("setInterfaceVersion", new object[] {
                        setInterfaceVersion1}, callback, asyncState);

        public new void CancelAsync(object userState) => base.CancelAsync(userState);

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/closePort", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("closePortResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public closePortResponse closePort([System.Xml.Serialization.XmlElementAttribute("closePort", Namespace="http://www.resmed.com.au/WebService/")] EmptyType closePort1) => (closePortResponse)this.Invoke("closePort", new object[] {
                        closePort1})[0];

        public void closePortAsync(EmptyType closePort1) => this.closePortAsync(closePort1, null);

        public void closePortAsync(EmptyType closePort1, object userState) {
            if ((this.closePortOperationCompleted == null)) {
                this.closePortOperationCompleted = this.OnclosePortOperationCompleted;
            }
            this.InvokeAsync("closePort", new object[] {
                        closePort1}, this.closePortOperationCompleted, userState);
        }

        public closePortResponse EndclosePort(System.IAsyncResult asyncResult) => (closePortResponse)this.EndInvoke(asyncResult)[0];

        public getDetailsResponse EndgetDetails(System.IAsyncResult asyncResult) => (getDetailsResponse)this.EndInvoke(asyncResult)[0];

        public getFgBufferedDataResponse EndgetFgBufferedData(System.IAsyncResult asyncResult) => (getFgBufferedDataResponse)this.EndInvoke(asyncResult)[0];

        public getFgDetailsResponse EndgetFgDetails(System.IAsyncResult asyncResult) => (getFgDetailsResponse)this.EndInvoke(asyncResult)[0];

        public getFgStatusResponse EndgetFgStatus(System.IAsyncResult asyncResult) => (getFgStatusResponse)this.EndInvoke(asyncResult)[0];

        public openPortResponse EndopenPort(System.IAsyncResult asyncResult) => (openPortResponse)this.EndInvoke(asyncResult)[0];

        public setInterfaceVersionResponse EndsetInterfaceVersion(System.IAsyncResult asyncResult) => (setInterfaceVersionResponse)this.EndInvoke(asyncResult)[0];

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getDetails", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getDetailsResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public getDetailsResponse getDetails([System.Xml.Serialization.XmlElementAttribute("getDetails", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getDetails1) => (getDetailsResponse)this.Invoke("getDetails", new object[] {
                        getDetails1})[0];

        public void getDetailsAsync(EmptyType getDetails1) => this.getDetailsAsync(getDetails1, null);

        public void getDetailsAsync(EmptyType getDetails1, object userState) {
            if ((this.getDetailsOperationCompleted == null)) {
                this.getDetailsOperationCompleted = this.OngetDetailsOperationCompleted;
            }
            this.InvokeAsync("getDetails", new object[] {
                        getDetails1}, this.getDetailsOperationCompleted, userState);
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgBufferedData", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgBufferedDataResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public getFgBufferedDataResponse getFgBufferedData([System.Xml.Serialization.XmlElementAttribute("getFgBufferedData", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getFgBufferedData1) => (getFgBufferedDataResponse)this.Invoke("getFgBufferedData", new object[] {
                        getFgBufferedData1})[0];

        public void getFgBufferedDataAsync(EmptyType getFgBufferedData1) => this.getFgBufferedDataAsync(getFgBufferedData1, null);

        public void getFgBufferedDataAsync(EmptyType getFgBufferedData1, object userState) {
            if ((this.getFgBufferedDataOperationCompleted == null)) {
                this.getFgBufferedDataOperationCompleted = this.OngetFgBufferedDataOperationCompleted;
            }
            this.InvokeAsync("getFgBufferedData", new object[] {
                        getFgBufferedData1}, this.getFgBufferedDataOperationCompleted, userState);
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgDetails", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgDetailsResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public getFgDetailsResponse getFgDetails([System.Xml.Serialization.XmlElementAttribute("getFgDetails", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getFgDetails1) => (getFgDetailsResponse)this.Invoke("getFgDetails", new object[] {
                        getFgDetails1})[0];

        public void getFgDetailsAsync(EmptyType getFgDetails1) => this.getFgDetailsAsync(getFgDetails1, null);

        public void getFgDetailsAsync(EmptyType getFgDetails1, object userState) {
            if ((this.getFgDetailsOperationCompleted == null)) {
                this.getFgDetailsOperationCompleted = this.OngetFgDetailsOperationCompleted;
            }
            this.InvokeAsync("getFgDetails", new object[] {
                        getFgDetails1}, this.getFgDetailsOperationCompleted, userState);
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgStatus", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgStatusResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public getFgStatusResponse getFgStatus([System.Xml.Serialization.XmlElementAttribute("getFgStatus", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getFgStatus1) => (getFgStatusResponse)this.Invoke("getFgStatus", new object[] {
                        getFgStatus1})[0];

        public void getFgStatusAsync(EmptyType getFgStatus1) => this.getFgStatusAsync(getFgStatus1, null);

        public void getFgStatusAsync(EmptyType getFgStatus1, object userState) {
            if ((this.getFgStatusOperationCompleted == null)) {
                this.getFgStatusOperationCompleted = this.OngetFgStatusOperationCompleted;
            }
            this.InvokeAsync("getFgStatus", new object[] {
                        getFgStatus1}, this.getFgStatusOperationCompleted, userState);
        }

        protected override System.Net.WebRequest GetWebRequest(Uri uri) {
            System.Net.HttpWebRequest request = ((System.Net.HttpWebRequest)(base.GetWebRequest(uri)));
            request.ReadWriteTimeout = 2000;
            return request;
        }

        private void OnclosePortOperationCompleted(object arg) {
            if ((this.closePortCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.closePortCompleted(this, new closePortCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private void OngetDetailsOperationCompleted(object arg) {
            if ((this.getDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDetailsCompleted(this, new getDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private void OngetFgBufferedDataOperationCompleted(object arg) {
            if ((this.getFgBufferedDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgBufferedDataCompleted(this, new getFgBufferedDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private void OngetFgDetailsOperationCompleted(object arg) {
            if ((this.getFgDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgDetailsCompleted(this, new getFgDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private void OngetFgStatusOperationCompleted(object arg) {
            if ((this.getFgStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgStatusCompleted(this, new getFgStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private void OnopenPortOperationCompleted(object arg) {
            if ((this.openPortCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.openPortCompleted(this, new openPortCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        private void OnsetInterfaceVersionOperationCompleted(object arg) {
            if ((this.setInterfaceVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setInterfaceVersionCompleted(this, new setInterfaceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/openPort", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("openPortResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public openPortResponse openPort([System.Xml.Serialization.XmlElementAttribute("openPort", Namespace="http://www.resmed.com.au/WebService/")] EmptyType openPort1) => (openPortResponse)this.Invoke("openPort", new object[] {
                        openPort1})[0];

        public void openPortAsync(EmptyType openPort1) => this.openPortAsync(openPort1, null);

        public void openPortAsync(EmptyType openPort1, object userState) {
            if ((this.openPortOperationCompleted == null)) {
                this.openPortOperationCompleted = this.OnopenPortOperationCompleted;
            }
            this.InvokeAsync("openPort", new object[] {
                        openPort1}, this.openPortOperationCompleted, userState);
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setInterfaceVersion", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("setInterfaceVersionResponse", Namespace="http://www.resmed.com.au/WebService/")]
        public setInterfaceVersionResponse setInterfaceVersion([System.Xml.Serialization.XmlElementAttribute("setInterfaceVersion", Namespace="http://www.resmed.com.au/WebService/")] setInterfaceVersion setInterfaceVersion1) => (setInterfaceVersionResponse)this.Invoke("setInterfaceVersion", new object[] {
                        setInterfaceVersion1})[0];

        public void setInterfaceVersionAsync(setInterfaceVersion setInterfaceVersion1) => this.setInterfaceVersionAsync(setInterfaceVersion1, null);

        public void setInterfaceVersionAsync(setInterfaceVersion setInterfaceVersion1, object userState) {
            if ((this.setInterfaceVersionOperationCompleted == null)) {
                this.setInterfaceVersionOperationCompleted = this.OnsetInterfaceVersionOperationCompleted;
            }
            this.InvokeAsync("setInterfaceVersion", new object[] {
                        setInterfaceVersion1}, this.setInterfaceVersionOperationCompleted, userState);
        }

        public SessionCredentials SessionCredentialsValue {
            get => this.sessionCredentialsValueField;
            set => this.sessionCredentialsValueField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class driveAnalogOutput {
        private AnalogChannelType channelField;

        private AnalogLevelType levelField;

        public AnalogChannelType Channel {
            get => this.channelField;
            set => this.channelField = value;
        }

        public AnalogLevelType Level {
            get => this.levelField;
            set => this.levelField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class driveAnalogOutputCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal driveAnalogOutputCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public driveAnalogOutputResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((driveAnalogOutputResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class driveAnalogOutputResponse {
        private OperationResultType resultField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OperationResultType result {
            get => this.resultField;
            set => this.resultField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class EmptyType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class EventType {
        private string dataField;

        private string eventIdField;

        private EventInfoType eventType1Field;

        private System.DateTime timestampField;

        public string Data {
            get => this.dataField;
            set => this.dataField = value;
        }

        public string EventId {
            get => this.eventIdField;
            set => this.eventIdField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("EventType")]
        public EventInfoType EventType1 {
            get => this.eventType1Field;
            set => this.eventType1Field = value;
        }

        public System.DateTime Timestamp {
            get => this.timestampField;
            set => this.timestampField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class FastStreamDataType {
        private string ms_incField;

        private StreamDataRowType[] rowField;

        private string signalsField;

        private System.DateTime startField;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ms_inc {
            get => this.ms_incField;
            set => this.ms_incField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("Row")]
        public StreamDataRowType[] Row {
            get => this.rowField;
            set => this.rowField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signals {
            get => this.signalsField;
            set => this.signalsField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime start {
            get => this.startField;
            set => this.startField = value;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
    [System.SerializableAttribute()]
    public class FgAlarmSettingsType {
        private int alarmIdField;

        private bool enableField;

        private bool enableFieldSpecified;

        private float thresholdField;

        private bool thresholdFieldSpecified;

        public int AlarmId {
            get => this.alarmIdField;
            set => this.alarmIdField = value;
        }

        public bool Enable {
            get => this.enableField;
            set => this.enableField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableSpecified {
            get => this.enableFieldSpecified;
            set => this.enableFieldSpecified = value;
        }

        public float Threshold {
            get => this.thresholdField;
            set => this.thresholdField = value;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThresholdSpecified {
            get => this.thresholdFieldSpecified;
            set => this.thresholdFieldSpecified = value;
        }
    }
}
