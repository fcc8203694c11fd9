using System;
using System.Threading;
using System.Net;

using Newtonsoft.Json;

namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ControlBind", Namespace = "http://www.resmed.com.au/WebService/")]
    public class ControlBind : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private SessionCredentials sessionCredentialsValueField;

        private System.Threading.SendOrPostCallback openPortOperationCompleted;

        private System.Threading.SendOrPostCallback closePortOperationCompleted;

        private System.Threading.SendOrPostCallback setInterfaceVersionOperationCompleted;

        private System.Threading.SendOrPostCallback setFgSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback setFgDefaultsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgDefaultsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgDateTimeOperationCompleted;

        private System.Threading.SendOrPostCallback setFgDateTimeOperationCompleted;

        private System.Threading.SendOrPostCallback setFgDateTimeStrOperationCompleted;

        private System.Threading.SendOrPostCallback getFgStatusOperationCompleted;

        private System.Threading.SendOrPostCallback setLedStatusOperationCompleted;

        private System.Threading.SendOrPostCallback restoreFgDefaultsOperationCompleted;

        private System.Threading.SendOrPostCallback startFgTherapyOperationCompleted;

        private System.Threading.SendOrPostCallback stopFgTherapyOperationCompleted;

        private System.Threading.SendOrPostCallback getDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgDetailsOperationCompleted;

        private System.Threading.SendOrPostCallback getAnalogSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback setAnalogSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback driveAnalogOutputOperationCompleted;

        private System.Threading.SendOrPostCallback testAnalogOutputsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgStatisticsOperationCompleted;

        private System.Threading.SendOrPostCallback getFgProfileInfoOperationCompleted;

        private System.Threading.SendOrPostCallback setFgActiveProfileOperationCompleted;

        private System.Threading.SendOrPostCallback getFgAlarmSettingsOperationCompleted;

        private System.Threading.SendOrPostCallback setFgAlarmSettingsOperationCompleted;

        public ControlBind() {
            this.Url = " http://localhost:9845/NetworkApplianceInterface.wso";
        }

        /// <remarks/>
        public SessionCredentials SessionCredentialsValue {
            get {
                return this.sessionCredentialsValueField;
            }
            set {
                this.sessionCredentialsValueField = value;
            }
        }

        /// <remarks/>
        public event openPortCompletedEventHandler openPortCompleted;

        /// <remarks/>
        public event closePortCompletedEventHandler closePortCompleted;

        /// <remarks/>
        public event setInterfaceVersionCompletedEventHandler setInterfaceVersionCompleted;

        /// <remarks/>
        public event setFgSettingsCompletedEventHandler setFgSettingsCompleted;

        /// <remarks/>
        public event getFgSettingsCompletedEventHandler getFgSettingsCompleted;

        /// <remarks/>
        public event setFgDefaultsCompletedEventHandler setFgDefaultsCompleted;

        /// <remarks/>
        public event getFgDefaultsCompletedEventHandler getFgDefaultsCompleted;

        /// <remarks/>
        public event getFgDateTimeCompletedEventHandler getFgDateTimeCompleted;

        /// <remarks/>
        public event setFgDateTimeCompletedEventHandler setFgDateTimeCompleted;

        /// <remarks/>
        public event setFgDateTimeStrCompletedEventHandler setFgDateTimeStrCompleted;

        /// <remarks/>
        public event getFgStatusCompletedEventHandler getFgStatusCompleted;

        /// <remarks/>
        public event setLedStatusCompletedEventHandler setLedStatusCompleted;

        /// <remarks/>
        public event restoreFgDefaultsCompletedEventHandler restoreFgDefaultsCompleted;

        /// <remarks/>
        public event startFgTherapyCompletedEventHandler startFgTherapyCompleted;

        /// <remarks/>
        public event stopFgTherapyCompletedEventHandler stopFgTherapyCompleted;

        /// <remarks/>
        public event getDetailsCompletedEventHandler getDetailsCompleted;

        /// <remarks/>
        public event getFgDetailsCompletedEventHandler getFgDetailsCompleted;

        /// <remarks/>
        public event getAnalogSettingsCompletedEventHandler getAnalogSettingsCompleted;

        /// <remarks/>
        public event setAnalogSettingsCompletedEventHandler setAnalogSettingsCompleted;

        /// <remarks/>
        public event driveAnalogOutputCompletedEventHandler driveAnalogOutputCompleted;

        /// <remarks/>
        public event testAnalogOutputsCompletedEventHandler testAnalogOutputsCompleted;

        /// <remarks/>
        public event getFgStatisticsCompletedEventHandler getFgStatisticsCompleted;

        /// <remarks/>
        public event getFgProfileInfoCompletedEventHandler getFgProfileInfoCompleted;

        /// <remarks/>
        public event setFgActiveProfileCompletedEventHandler setFgActiveProfileCompleted;

        /// <remarks/>
        public event getFgAlarmSettingsCompletedEventHandler getFgAlarmSettingsCompleted;

        /// <remarks/>
        public event setFgAlarmSettingsCompletedEventHandler setFgAlarmSettingsCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/openPort", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("openPortResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public openPortResponse openPort([System.Xml.Serialization.XmlElementAttribute("openPort", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType openPort1) {
            object[] results = this.Invoke("openPort", new object[] {
                        openPort1});
            return ((openPortResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginopenPort(EmptyType openPort1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("openPort", new object[] {
                        openPort1}, callback, asyncState);
        }

        /// <remarks/>
        public openPortResponse EndopenPort(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((openPortResponse)(results[0]));
        }

        /// <remarks/>
        public void openPortAsync(EmptyType openPort1) {
            this.openPortAsync(openPort1, null);
        }

        /// <remarks/>
        public void openPortAsync(EmptyType openPort1, object userState) {
            if ((this.openPortOperationCompleted == null)) {
                this.openPortOperationCompleted = new System.Threading.SendOrPostCallback(this.OnopenPortOperationCompleted);
            }
            this.InvokeAsync("openPort", new object[] {
                        openPort1}, this.openPortOperationCompleted, userState);
        }

        private void OnopenPortOperationCompleted(object arg) {
            if ((this.openPortCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.openPortCompleted(this, new openPortCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/closePort", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("closePortResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public closePortResponse closePort([System.Xml.Serialization.XmlElementAttribute("closePort", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType closePort1) {
            object[] results = this.Invoke("closePort", new object[] {
                        closePort1});
            return ((closePortResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginclosePort(EmptyType closePort1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("closePort", new object[] {
                        closePort1}, callback, asyncState);
        }

        /// <remarks/>
        public closePortResponse EndclosePort(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((closePortResponse)(results[0]));
        }

        /// <remarks/>
        public void closePortAsync(EmptyType closePort1) {
            this.closePortAsync(closePort1, null);
        }

        /// <remarks/>
        public void closePortAsync(EmptyType closePort1, object userState) {
            if ((this.closePortOperationCompleted == null)) {
                this.closePortOperationCompleted = new System.Threading.SendOrPostCallback(this.OncloePortOperationCompleted);
            }
            this.InvokeAsync("closePort", new object[] {
                        closePort1}, this.closePortOperationCompleted, userState);
        }

        private void OncloePortOperationCompleted(object arg) {
            if ((this.closePortCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.closePortCompleted(this, new closePortCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setInterfaceVersion", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setInterfaceVersionResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setInterfaceVersionResponse setInterfaceVersion([System.Xml.Serialization.XmlElementAttribute("setInterfaceVersion", Namespace = "http://www.resmed.com.au/WebService/")] setInterfaceVersion setInterfaceVersion1) {
            object[] results = this.Invoke("setInterfaceVersion", new object[] {
                        setInterfaceVersion1});
            return ((setInterfaceVersionResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetInterfaceVersion(setInterfaceVersion setInterfaceVersion1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setInterfaceVersion", new object[] {
                        setInterfaceVersion1}, callback, asyncState);
        }

        /// <remarks/>
        public setInterfaceVersionResponse EndsetInterfaceVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setInterfaceVersionResponse)(results[0]));
        }

        /// <remarks/>
        public void setInterfaceVersionAsync(setInterfaceVersion setInterfaceVersion1) {
            this.setInterfaceVersionAsync(setInterfaceVersion1, null);
        }

        /// <remarks/>
        public void setInterfaceVersionAsync(setInterfaceVersion setInterfaceVersion1, object userState) {
            if ((this.setInterfaceVersionOperationCompleted == null)) {
                this.setInterfaceVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetInterfaceVersionOperationCompleted);
            }
            this.InvokeAsync("setInterfaceVersion", new object[] {
                        setInterfaceVersion1}, this.setInterfaceVersionOperationCompleted, userState);
        }

        private void OnsetInterfaceVersionOperationCompleted(object arg) {
            if ((this.setInterfaceVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setInterfaceVersionCompleted(this, new setInterfaceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setFgSettings", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setFgSettingsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setFgSettingsResponse setFgSettings([System.Xml.Serialization.XmlElementAttribute("setFgSettings", Namespace = "http://www.resmed.com.au/WebService/")] setFgSettings setFgSettings1) {
            object[] results = this.Invoke("setFgSettings", new object[] {
                        setFgSettings1});
            return ((setFgSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetFgSettings(setFgSettings setFgSettings1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setFgSettings", new object[] {
                        setFgSettings1}, callback, asyncState);
        }

        /// <remarks/>
        public setFgSettingsResponse EndsetFgSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setFgSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public void setFgSettingsAsync(setFgSettings setFgSettings1) {
            this.setFgSettingsAsync(setFgSettings1, null);
        }

        /// <remarks/>
        public void setFgSettingsAsync(setFgSettings setFgSettings1, object userState) {
            if ((this.setFgSettingsOperationCompleted == null)) {
                this.setFgSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetFgSettingsOperationCompleted);
            }
            this.InvokeAsync("setFgSettings", new object[] {
                        setFgSettings1}, this.setFgSettingsOperationCompleted, userState);
        }

        private void OnsetFgSettingsOperationCompleted(object arg) {
            if ((this.setFgSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFgSettingsCompleted(this, new setFgSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgSettings", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgSettingsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgSettingsResponse getFgSettings([System.Xml.Serialization.XmlElementAttribute("getFgSettings", Namespace = "http://www.resmed.com.au/WebService/")] getFgSettings getFgSettings1) {
            object[] results = this.Invoke("getFgSettings", new object[] {
                        getFgSettings1});
            return ((getFgSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgSettings(getFgSettings getFgSettings1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgSettings", new object[] {
                        getFgSettings1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgSettingsResponse EndgetFgSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgSettingsAsync(getFgSettings getFgSettings1) {
            this.getFgSettingsAsync(getFgSettings1, null);
        }

        /// <remarks/>
        public void getFgSettingsAsync(getFgSettings getFgSettings1, object userState) {
            if ((this.getFgSettingsOperationCompleted == null)) {
                this.getFgSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgSettingsOperationCompleted);
            }
            this.InvokeAsync("getFgSettings", new object[] {
                        getFgSettings1}, this.getFgSettingsOperationCompleted, userState);
        }

        private void OngetFgSettingsOperationCompleted(object arg) {
            if ((this.getFgSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgSettingsCompleted(this, new getFgSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setFgDefaults", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setFgDefaultsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setFgDefaultsResponse setFgDefaults([System.Xml.Serialization.XmlElementAttribute("setFgDefaults", Namespace = "http://www.resmed.com.au/WebService/")] setFgDefaults setFgDefaults1) {
            object[] results = this.Invoke("setFgDefaults", new object[] {
                        setFgDefaults1});
            return ((setFgDefaultsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetFgDefaults(setFgDefaults setFgDefaults1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setFgDefaults", new object[] {
                        setFgDefaults1}, callback, asyncState);
        }

        /// <remarks/>
        public setFgDefaultsResponse EndsetFgDefaults(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setFgDefaultsResponse)(results[0]));
        }

        /// <remarks/>
        public void setFgDefaultsAsync(setFgDefaults setFgDefaults1) {
            this.setFgDefaultsAsync(setFgDefaults1, null);
        }

        /// <remarks/>
        public void setFgDefaultsAsync(setFgDefaults setFgDefaults1, object userState) {
            if ((this.setFgDefaultsOperationCompleted == null)) {
                this.setFgDefaultsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetFgDefaultsOperationCompleted);
            }
            this.InvokeAsync("setFgDefaults", new object[] {
                        setFgDefaults1}, this.setFgDefaultsOperationCompleted, userState);
        }

        private void OnsetFgDefaultsOperationCompleted(object arg) {
            if ((this.setFgDefaultsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFgDefaultsCompleted(this, new setFgDefaultsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgDefaults", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgDefaultsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgDefaultsResponse getFgDefaults([System.Xml.Serialization.XmlElementAttribute("getFgDefaults", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgDefaults1) {
            object[] results = this.Invoke("getFgDefaults", new object[] {
                        getFgDefaults1});
            return ((getFgDefaultsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgDefaults(EmptyType getFgDefaults1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgDefaults", new object[] {
                        getFgDefaults1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgDefaultsResponse EndgetFgDefaults(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgDefaultsResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgDefaultsAsync(EmptyType getFgDefaults1) {
            this.getFgDefaultsAsync(getFgDefaults1, null);
        }

        /// <remarks/>
        public void getFgDefaultsAsync(EmptyType getFgDefaults1, object userState) {
            if ((this.getFgDefaultsOperationCompleted == null)) {
                this.getFgDefaultsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgDefaultsOperationCompleted);
            }
            this.InvokeAsync("getFgDefaults", new object[] {
                        getFgDefaults1}, this.getFgDefaultsOperationCompleted, userState);
        }

        private void OngetFgDefaultsOperationCompleted(object arg) {
            if ((this.getFgDefaultsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgDefaultsCompleted(this, new getFgDefaultsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgDateTime", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgDateTimeResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgDateTimeResponse getFgDateTime([System.Xml.Serialization.XmlElementAttribute("getFgDateTime", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgDateTime1) {
            object[] results = this.Invoke("getFgDateTime", new object[] {
                        getFgDateTime1});
            return ((getFgDateTimeResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgDateTime(EmptyType getFgDateTime1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgDateTime", new object[] {
                        getFgDateTime1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgDateTimeResponse EndgetFgDateTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgDateTimeResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgDateTimeAsync(EmptyType getFgDateTime1) {
            this.getFgDateTimeAsync(getFgDateTime1, null);
        }

        /// <remarks/>
        public void getFgDateTimeAsync(EmptyType getFgDateTime1, object userState) {
            if ((this.getFgDateTimeOperationCompleted == null)) {
                this.getFgDateTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgDateTimeOperationCompleted);
            }
            this.InvokeAsync("getFgDateTime", new object[] {
                        getFgDateTime1}, this.getFgDateTimeOperationCompleted, userState);
        }

        private void OngetFgDateTimeOperationCompleted(object arg) {
            if ((this.getFgDateTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgDateTimeCompleted(this, new getFgDateTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setFgDateTime", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setFgDateTimeResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setFgDateTimeResponse setFgDateTime([System.Xml.Serialization.XmlElementAttribute("setFgDateTime", Namespace = "http://www.resmed.com.au/WebService/")] setFgDateTime setFgDateTime1) {
            object[] results = this.Invoke("setFgDateTime", new object[] {
                        setFgDateTime1});
            return ((setFgDateTimeResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetFgDateTime(setFgDateTime setFgDateTime1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setFgDateTime", new object[] {
                        setFgDateTime1}, callback, asyncState);
        }

        /// <remarks/>
        public setFgDateTimeResponse EndsetFgDateTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setFgDateTimeResponse)(results[0]));
        }

        /// <remarks/>
        public void setFgDateTimeAsync(setFgDateTime setFgDateTime1) {
            this.setFgDateTimeAsync(setFgDateTime1, null);
        }

        /// <remarks/>
        public void setFgDateTimeAsync(setFgDateTime setFgDateTime1, object userState) {
            if ((this.setFgDateTimeOperationCompleted == null)) {
                this.setFgDateTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetFgDateTimeOperationCompleted);
            }
            this.InvokeAsync("setFgDateTime", new object[] {
                        setFgDateTime1}, this.setFgDateTimeOperationCompleted, userState);
        }

        private void OnsetFgDateTimeOperationCompleted(object arg) {
            if ((this.setFgDateTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFgDateTimeCompleted(this, new setFgDateTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setFgDateTimeStr", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setFgDateTimeResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setFgDateTimeResponse setFgDateTimeStr([System.Xml.Serialization.XmlElementAttribute("setFgDateTimeStr", Namespace = "http://www.resmed.com.au/WebService/")] setFgDateTimeStr setFgDateTimeStr1) {
            object[] results = this.Invoke("setFgDateTimeStr", new object[] {
                        setFgDateTimeStr1});
            return ((setFgDateTimeResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetFgDateTimeStr(setFgDateTimeStr setFgDateTimeStr1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setFgDateTimeStr", new object[] {
                        setFgDateTimeStr1}, callback, asyncState);
        }

        /// <remarks/>
        public setFgDateTimeResponse EndsetFgDateTimeStr(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setFgDateTimeResponse)(results[0]));
        }

        /// <remarks/>
        public void setFgDateTimeStrAsync(setFgDateTimeStr setFgDateTimeStr1) {
            this.setFgDateTimeStrAsync(setFgDateTimeStr1, null);
        }

        /// <remarks/>
        public void setFgDateTimeStrAsync(setFgDateTimeStr setFgDateTimeStr1, object userState) {
            if ((this.setFgDateTimeStrOperationCompleted == null)) {
                this.setFgDateTimeStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetFgDateTimeStrOperationCompleted);
            }
            this.InvokeAsync("setFgDateTimeStr", new object[] {
                        setFgDateTimeStr1}, this.setFgDateTimeStrOperationCompleted, userState);
        }

        private void OnsetFgDateTimeStrOperationCompleted(object arg) {
            if ((this.setFgDateTimeStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFgDateTimeStrCompleted(this, new setFgDateTimeStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgStatus", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgStatusResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgStatusResponse getFgStatus([System.Xml.Serialization.XmlElementAttribute("getFgStatus", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgStatus1) {
            object[] results = this.Invoke("getFgStatus", new object[] {
                        getFgStatus1});
            return ((getFgStatusResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgStatus(EmptyType getFgStatus1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgStatus", new object[] {
                        getFgStatus1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgStatusResponse EndgetFgStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgStatusResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgStatusAsync(EmptyType getFgStatus1) {
            this.getFgStatusAsync(getFgStatus1, null);
        }

        /// <remarks/>
        public void getFgStatusAsync(EmptyType getFgStatus1, object userState) {
            if ((this.getFgStatusOperationCompleted == null)) {
                this.getFgStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgStatusOperationCompleted);
            }
            this.InvokeAsync("getFgStatus", new object[] {
                        getFgStatus1}, this.getFgStatusOperationCompleted, userState);
        }

        private void OngetFgStatusOperationCompleted(object arg) {
            if ((this.getFgStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgStatusCompleted(this, new getFgStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setLedStatus", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setLedStatusResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setLedStatusResponse setLedStatus([System.Xml.Serialization.XmlElementAttribute("setLedStatus", Namespace = "http://www.resmed.com.au/WebService/")] setLedStatus setLedStatus1) {
            object[] results = this.Invoke("setLedStatus", new object[] {
                        setLedStatus1});
            return ((setLedStatusResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetLedStatus(setLedStatus setLedStatus1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setLedStatus", new object[] {
                        setLedStatus1}, callback, asyncState);
        }

        /// <remarks/>
        public setLedStatusResponse EndsetLedStatus(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setLedStatusResponse)(results[0]));
        }

        /// <remarks/>
        public void setLedStatusAsync(setLedStatus setLedStatus1) {
            this.setLedStatusAsync(setLedStatus1, null);
        }

        /// <remarks/>
        public void setLedStatusAsync(setLedStatus setLedStatus1, object userState) {
            if ((this.setLedStatusOperationCompleted == null)) {
                this.setLedStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetLedStatusOperationCompleted);
            }
            this.InvokeAsync("setLedStatus", new object[] {
                        setLedStatus1}, this.setLedStatusOperationCompleted, userState);
        }

        private void OnsetLedStatusOperationCompleted(object arg) {
            if ((this.setLedStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setLedStatusCompleted(this, new setLedStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/restoreFgDefaults", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("restoreFgDefaultsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public restoreFgDefaultsResponse restoreFgDefaults([System.Xml.Serialization.XmlElementAttribute("restoreFgDefaults", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType restoreFgDefaults1) {
            object[] results = this.Invoke("restoreFgDefaults", new object[] {
                        restoreFgDefaults1});
            return ((restoreFgDefaultsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginrestoreFgDefaults(EmptyType restoreFgDefaults1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("restoreFgDefaults", new object[] {
                        restoreFgDefaults1}, callback, asyncState);
        }

        /// <remarks/>
        public restoreFgDefaultsResponse EndrestoreFgDefaults(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((restoreFgDefaultsResponse)(results[0]));
        }

        /// <remarks/>
        public void restoreFgDefaultsAsync(EmptyType restoreFgDefaults1) {
            this.restoreFgDefaultsAsync(restoreFgDefaults1, null);
        }

        /// <remarks/>
        public void restoreFgDefaultsAsync(EmptyType restoreFgDefaults1, object userState) {
            if ((this.restoreFgDefaultsOperationCompleted == null)) {
                this.restoreFgDefaultsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrestoreFgDefaultsOperationCompleted);
            }
            this.InvokeAsync("restoreFgDefaults", new object[] {
                        restoreFgDefaults1}, this.restoreFgDefaultsOperationCompleted, userState);
        }

        private void OnrestoreFgDefaultsOperationCompleted(object arg) {
            if ((this.restoreFgDefaultsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.restoreFgDefaultsCompleted(this, new restoreFgDefaultsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/startFgTherapy", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("startFgTherapyResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public startFgTherapyResponse startFgTherapy([System.Xml.Serialization.XmlElementAttribute("startFgTherapy", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType startFgTherapy1) {
            object[] results = this.Invoke("startFgTherapy", new object[] {
                        startFgTherapy1});
            return ((startFgTherapyResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginstartFgTherapy(EmptyType startFgTherapy1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("startFgTherapy", new object[] {
                        startFgTherapy1}, callback, asyncState);
        }

        /// <remarks/>
        public startFgTherapyResponse EndstartFgTherapy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((startFgTherapyResponse)(results[0]));
        }

        /// <remarks/>
        public void startFgTherapyAsync(EmptyType startFgTherapy1) {
            this.startFgTherapyAsync(startFgTherapy1, null);
        }

        /// <remarks/>
        public void startFgTherapyAsync(EmptyType startFgTherapy1, object userState) {
            if ((this.startFgTherapyOperationCompleted == null)) {
                this.startFgTherapyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstartFgTherapyOperationCompleted);
            }
            this.InvokeAsync("startFgTherapy", new object[] {
                        startFgTherapy1}, this.startFgTherapyOperationCompleted, userState);
        }

        private void OnstartFgTherapyOperationCompleted(object arg) {
            if ((this.startFgTherapyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.startFgTherapyCompleted(this, new startFgTherapyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/stopFgTherapy", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("stopFgTherapyResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public stopFgTherapyResponse stopFgTherapy([System.Xml.Serialization.XmlElementAttribute("stopFgTherapy", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType stopFgTherapy1) {
            object[] results = this.Invoke("stopFgTherapy", new object[] {
                        stopFgTherapy1});
            return ((stopFgTherapyResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginstopFgTherapy(EmptyType stopFgTherapy1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("stopFgTherapy", new object[] {
                        stopFgTherapy1}, callback, asyncState);
        }

        /// <remarks/>
        public stopFgTherapyResponse EndstopFgTherapy(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((stopFgTherapyResponse)(results[0]));
        }

        /// <remarks/>
        public void stopFgTherapyAsync(EmptyType stopFgTherapy1) {
            this.stopFgTherapyAsync(stopFgTherapy1, null);
        }

        /// <remarks/>
        public void stopFgTherapyAsync(EmptyType stopFgTherapy1, object userState) {
            if ((this.stopFgTherapyOperationCompleted == null)) {
                this.stopFgTherapyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstopFgTherapyOperationCompleted);
            }
            this.InvokeAsync("stopFgTherapy", new object[] {
                        stopFgTherapy1}, this.stopFgTherapyOperationCompleted, userState);
        }

        private void OnstopFgTherapyOperationCompleted(object arg) {
            if ((this.stopFgTherapyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.stopFgTherapyCompleted(this, new stopFgTherapyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getDetails", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("getDetailsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getDetailsResponse getDetails([System.Xml.Serialization.XmlElementAttribute("getDetails", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getDetails1) {
            object[] results = this.Invoke("getDetails", new object[] {
                        getDetails1});
            return ((getDetailsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetDetails(EmptyType getDetails1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getDetails", new object[] {
                        getDetails1}, callback, asyncState);
        }

        /// <remarks/>
        public getDetailsResponse EndgetDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getDetailsResponse)(results[0]));
        }

        /// <remarks/>
        public void getDetailsAsync(EmptyType getDetails1) {
            this.getDetailsAsync(getDetails1, null);
        }

        /// <remarks/>
        public void getDetailsAsync(EmptyType getDetails1, object userState) {
            if ((this.getDetailsOperationCompleted == null)) {
                this.getDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDetailsOperationCompleted);
            }
            this.InvokeAsync("getDetails", new object[] {
                        getDetails1}, this.getDetailsOperationCompleted, userState);
        }

        private void OngetDetailsOperationCompleted(object arg) {
            if ((this.getDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDetailsCompleted(this, new getDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgDetails", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgDetailsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgDetailsResponse getFgDetails([System.Xml.Serialization.XmlElementAttribute("getFgDetails", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgDetails1) {
            object[] results = this.Invoke("getFgDetails", new object[] {
                        getFgDetails1});
            return ((getFgDetailsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgDetails(EmptyType getFgDetails1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgDetails", new object[] {
                        getFgDetails1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgDetailsResponse EndgetFgDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgDetailsResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgDetailsAsync(EmptyType getFgDetails1) {
            this.getFgDetailsAsync(getFgDetails1, null);
        }

        /// <remarks/>
        public void getFgDetailsAsync(EmptyType getFgDetails1, object userState) {
            if ((this.getFgDetailsOperationCompleted == null)) {
                this.getFgDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgDetailsOperationCompleted);
            }
            this.InvokeAsync("getFgDetails", new object[] {
                        getFgDetails1}, this.getFgDetailsOperationCompleted, userState);
        }

        private void OngetFgDetailsOperationCompleted(object arg) {
            if ((this.getFgDetailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgDetailsCompleted(this, new getFgDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getAnalogSettings", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("getAnalogSettingsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getAnalogSettingsResponse getAnalogSettings([System.Xml.Serialization.XmlElementAttribute("getAnalogSettings", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getAnalogSettings1) {
            object[] results = this.Invoke("getAnalogSettings", new object[] {
                        getAnalogSettings1});
            return ((getAnalogSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetAnalogSettings(EmptyType getAnalogSettings1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getAnalogSettings", new object[] {
                        getAnalogSettings1}, callback, asyncState);
        }

        /// <remarks/>
        public getAnalogSettingsResponse EndgetAnalogSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getAnalogSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public void getAnalogSettingsAsync(EmptyType getAnalogSettings1) {
            this.getAnalogSettingsAsync(getAnalogSettings1, null);
        }

        /// <remarks/>
        public void getAnalogSettingsAsync(EmptyType getAnalogSettings1, object userState) {
            if ((this.getAnalogSettingsOperationCompleted == null)) {
                this.getAnalogSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAnalogSettingsOperationCompleted);
            }
            this.InvokeAsync("getAnalogSettings", new object[] {
                        getAnalogSettings1}, this.getAnalogSettingsOperationCompleted, userState);
        }

        private void OngetAnalogSettingsOperationCompleted(object arg) {
            if ((this.getAnalogSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAnalogSettingsCompleted(this, new getAnalogSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setAnalogSettings", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setAnalogSettingsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setAnalogSettingsResponse setAnalogSettings([System.Xml.Serialization.XmlArrayAttribute("setAnalogSettings", Namespace = "http://www.resmed.com.au/WebService/")] [System.Xml.Serialization.XmlArrayItemAttribute("Setting", IsNullable = false)] AnalogSettingType[] setAnalogSettings1) {
            object[] results = this.Invoke("setAnalogSettings", new object[] {
                        setAnalogSettings1});
            return ((setAnalogSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetAnalogSettings(AnalogSettingType[] setAnalogSettings1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setAnalogSettings", new object[] {
                        setAnalogSettings1}, callback, asyncState);
        }

        /// <remarks/>
        public setAnalogSettingsResponse EndsetAnalogSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setAnalogSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public void setAnalogSettingsAsync(AnalogSettingType[] setAnalogSettings1) {
            this.setAnalogSettingsAsync(setAnalogSettings1, null);
        }

        /// <remarks/>
        public void setAnalogSettingsAsync(AnalogSettingType[] setAnalogSettings1, object userState) {
            if ((this.setAnalogSettingsOperationCompleted == null)) {
                this.setAnalogSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetAnalogSettingsOperationCompleted);
            }
            this.InvokeAsync("setAnalogSettings", new object[] {
                        setAnalogSettings1}, this.setAnalogSettingsOperationCompleted, userState);
        }

        private void OnsetAnalogSettingsOperationCompleted(object arg) {
            if ((this.setAnalogSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setAnalogSettingsCompleted(this, new setAnalogSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/driveAnalogOutput", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("driveAnalogOutputResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public driveAnalogOutputResponse driveAnalogOutput([System.Xml.Serialization.XmlElementAttribute("driveAnalogOutput", Namespace = "http://www.resmed.com.au/WebService/")] driveAnalogOutput driveAnalogOutput1) {
            object[] results = this.Invoke("driveAnalogOutput", new object[] {
                        driveAnalogOutput1});
            return ((driveAnalogOutputResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegindriveAnalogOutput(driveAnalogOutput driveAnalogOutput1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("driveAnalogOutput", new object[] {
                        driveAnalogOutput1}, callback, asyncState);
        }

        /// <remarks/>
        public driveAnalogOutputResponse EnddriveAnalogOutput(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((driveAnalogOutputResponse)(results[0]));
        }

        /// <remarks/>
        public void driveAnalogOutputAsync(driveAnalogOutput driveAnalogOutput1) {
            this.driveAnalogOutputAsync(driveAnalogOutput1, null);
        }

        /// <remarks/>
        public void driveAnalogOutputAsync(driveAnalogOutput driveAnalogOutput1, object userState) {
            if ((this.driveAnalogOutputOperationCompleted == null)) {
                this.driveAnalogOutputOperationCompleted = new System.Threading.SendOrPostCallback(this.OndriveAnalogOutputOperationCompleted);
            }
            this.InvokeAsync("driveAnalogOutput", new object[] {
                        driveAnalogOutput1}, this.driveAnalogOutputOperationCompleted, userState);
        }

        private void OndriveAnalogOutputOperationCompleted(object arg) {
            if ((this.driveAnalogOutputCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.driveAnalogOutputCompleted(this, new driveAnalogOutputCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/testAnalogOutputs", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("testAnalogOutputsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public testAnalogOutputsResponse testAnalogOutputs([System.Xml.Serialization.XmlElementAttribute("testAnalogOutputs", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType testAnalogOutputs1) {
            object[] results = this.Invoke("testAnalogOutputs", new object[] {
                        testAnalogOutputs1});
            return ((testAnalogOutputsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegintestAnalogOutputs(EmptyType testAnalogOutputs1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("testAnalogOutputs", new object[] {
                        testAnalogOutputs1}, callback, asyncState);
        }

        /// <remarks/>
        public testAnalogOutputsResponse EndtestAnalogOutputs(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((testAnalogOutputsResponse)(results[0]));
        }

        /// <remarks/>
        public void testAnalogOutputsAsync(EmptyType testAnalogOutputs1) {
            this.testAnalogOutputsAsync(testAnalogOutputs1, null);
        }

        /// <remarks/>
        public void testAnalogOutputsAsync(EmptyType testAnalogOutputs1, object userState) {
            if ((this.testAnalogOutputsOperationCompleted == null)) {
                this.testAnalogOutputsOperationCompleted = new System.Threading.SendOrPostCallback(this.OntestAnalogOutputsOperationCompleted);
            }
            this.InvokeAsync("testAnalogOutputs", new object[] {
                        testAnalogOutputs1}, this.testAnalogOutputsOperationCompleted, userState);
        }

        private void OntestAnalogOutputsOperationCompleted(object arg) {
            if ((this.testAnalogOutputsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.testAnalogOutputsCompleted(this, new testAnalogOutputsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgStatistics", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgStatisticsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgStatisticsResponse getFgStatistics([System.Xml.Serialization.XmlElementAttribute("getFgStatistics", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgStatistics1) {
            object[] results = this.Invoke("getFgStatistics", new object[] {
                        getFgStatistics1});
            return ((getFgStatisticsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgStatistics(EmptyType getFgStatistics1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgStatistics", new object[] {
                        getFgStatistics1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgStatisticsResponse EndgetFgStatistics(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgStatisticsResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgStatisticsAsync(EmptyType getFgStatistics1) {
            this.getFgStatisticsAsync(getFgStatistics1, null);
        }

        /// <remarks/>
        public void getFgStatisticsAsync(EmptyType getFgStatistics1, object userState) {
            if ((this.getFgStatisticsOperationCompleted == null)) {
                this.getFgStatisticsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgStatisticsOperationCompleted);
            }
            this.InvokeAsync("getFgStatistics", new object[] {
                        getFgStatistics1}, this.getFgStatisticsOperationCompleted, userState);
        }

        private void OngetFgStatisticsOperationCompleted(object arg) {
            if ((this.getFgStatisticsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgStatisticsCompleted(this, new getFgStatisticsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgProfileInfo", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgProfileInfoResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgProfileInfoResponse getFgProfileInfo([System.Xml.Serialization.XmlElementAttribute("getFgProfileInfo", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgProfileInfo1) {
            object[] results = this.Invoke("getFgProfileInfo", new object[] {
                        getFgProfileInfo1});
            return ((getFgProfileInfoResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgProfileInfo(EmptyType getFgProfileInfo1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgProfileInfo", new object[] {
                        getFgProfileInfo1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgProfileInfoResponse EndgetFgProfileInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgProfileInfoResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgProfileInfoAsync(EmptyType getFgProfileInfo1) {
            this.getFgProfileInfoAsync(getFgProfileInfo1, null);
        }

        /// <remarks/>
        public void getFgProfileInfoAsync(EmptyType getFgProfileInfo1, object userState) {
            if ((this.getFgProfileInfoOperationCompleted == null)) {
                this.getFgProfileInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgProfileInfoOperationCompleted);
            }
            this.InvokeAsync("getFgProfileInfo", new object[] {
                        getFgProfileInfo1}, this.getFgProfileInfoOperationCompleted, userState);
        }

        private void OngetFgProfileInfoOperationCompleted(object arg) {
            if ((this.getFgProfileInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgProfileInfoCompleted(this, new getFgProfileInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setFgActiveProfile", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [return: System.Xml.Serialization.XmlElementAttribute("setFgActiveProfileResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setFgActiveProfileResponse setFgActiveProfile([System.Xml.Serialization.XmlElementAttribute("setFgActiveProfile", Namespace = "http://www.resmed.com.au/WebService/")] setFgActiveProfile setFgActiveProfile1) {
            object[] results = this.Invoke("setFgActiveProfile", new object[] {
                        setFgActiveProfile1});
            return ((setFgActiveProfileResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetFgActiveProfile(setFgActiveProfile setFgActiveProfile1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setFgActiveProfile", new object[] {
                        setFgActiveProfile1}, callback, asyncState);
        }

        /// <remarks/>
        public setFgActiveProfileResponse EndsetFgActiveProfile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setFgActiveProfileResponse)(results[0]));
        }

        /// <remarks/>
        public void setFgActiveProfileAsync(setFgActiveProfile setFgActiveProfile1) {
            this.setFgActiveProfileAsync(setFgActiveProfile1, null);
        }

        /// <remarks/>
        public void setFgActiveProfileAsync(setFgActiveProfile setFgActiveProfile1, object userState) {
            if ((this.setFgActiveProfileOperationCompleted == null)) {
                this.setFgActiveProfileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetFgActiveProfileOperationCompleted);
            }
            this.InvokeAsync("setFgActiveProfile", new object[] {
                        setFgActiveProfile1}, this.setFgActiveProfileOperationCompleted, userState);
        }

        private void OnsetFgActiveProfileOperationCompleted(object arg) {
            if ((this.setFgActiveProfileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFgActiveProfileCompleted(this, new setFgActiveProfileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgAlarmSettings", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("getFgAlarmSettingsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public getFgAlarmSettingsResponse getFgAlarmSettings([System.Xml.Serialization.XmlElementAttribute("getFgAlarmSettings", Namespace = "http://www.resmed.com.au/WebService/")] EmptyType getFgAlarmSettings1) {
            object[] results = this.Invoke("getFgAlarmSettings", new object[] {
                        getFgAlarmSettings1});
            return ((getFgAlarmSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetFgAlarmSettings(EmptyType getFgAlarmSettings1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getFgAlarmSettings", new object[] {
                        getFgAlarmSettings1}, callback, asyncState);
        }

        /// <remarks/>
        public getFgAlarmSettingsResponse EndgetFgAlarmSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((getFgAlarmSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public void getFgAlarmSettingsAsync(EmptyType getFgAlarmSettings1) {
            this.getFgAlarmSettingsAsync(getFgAlarmSettings1, null);
        }

        /// <remarks/>
        public void getFgAlarmSettingsAsync(EmptyType getFgAlarmSettings1, object userState) {
            if ((this.getFgAlarmSettingsOperationCompleted == null)) {
                this.getFgAlarmSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgAlarmSettingsOperationCompleted);
            }
            this.InvokeAsync("getFgAlarmSettings", new object[] {
                        getFgAlarmSettings1}, this.getFgAlarmSettingsOperationCompleted, userState);
        }

        private void OngetFgAlarmSettingsOperationCompleted(object arg) {
            if ((this.getFgAlarmSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFgAlarmSettingsCompleted(this, new getFgAlarmSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setFgAlarmSettings", ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare, Use = System.Web.Services.Description.SoapBindingUse.Literal)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("setFgAlarmSettingsResponse", Namespace = "http://www.resmed.com.au/WebService/")]
        public setFgAlarmSettingsResponse setFgAlarmSettings([System.Xml.Serialization.XmlArrayAttribute("setFgAlarmSettings", Namespace = "http://www.resmed.com.au/WebService/")] [System.Xml.Serialization.XmlArrayItemAttribute("FgAlarmSetting", IsNullable = false)] FgAlarmSettingsType[] setFgAlarmSettings1) {
            object[] results = this.Invoke("setFgAlarmSettings", new object[] {
                        setFgAlarmSettings1});
            return ((setFgAlarmSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginsetFgAlarmSettings(FgAlarmSettingsType[] setFgAlarmSettings1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("setFgAlarmSettings", new object[] {
                        setFgAlarmSettings1}, callback, asyncState);
        }

        /// <remarks/>
        public setFgAlarmSettingsResponse EndsetFgAlarmSettings(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((setFgAlarmSettingsResponse)(results[0]));
        }

        /// <remarks/>
        public void setFgAlarmSettingsAsync(FgAlarmSettingsType[] setFgAlarmSettings1) {
            this.setFgAlarmSettingsAsync(setFgAlarmSettings1, null);
        }

        /// <remarks/>
        public void setFgAlarmSettingsAsync(FgAlarmSettingsType[] setFgAlarmSettings1, object userState) {
            if ((this.setFgAlarmSettingsOperationCompleted == null)) {
                this.setFgAlarmSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsetFgAlarmSettingsOperationCompleted);
            }
            this.InvokeAsync("setFgAlarmSettings", new object[] {
                        setFgAlarmSettings1}, this.setFgAlarmSettingsOperationCompleted, userState);
        }

        private void OnsetFgAlarmSettingsOperationCompleted(object arg) {
            if ((this.setFgAlarmSettingsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setFgAlarmSettingsCompleted(this, new setFgAlarmSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        ////////////////////////////////////////////////////////////////////////////////
        // Overridden function in the parent
        // Sets the timeout for requests
        ////////////////////////////////////////////////////////////////////////////////
        protected override WebRequest GetWebRequest(Uri uri)
        {
            // Set timeouts to 15 seconds
            HttpWebRequest ret = (HttpWebRequest)base.GetWebRequest(uri);
            ret.ReadWriteTimeout = 15 * 1000; // * 1000 because the unit is to the milliseconds and not seconds
            ret.Timeout = 15 * 1000; // * 1000 because the unit is to the milliseconds and not seconds
            return ret;
        }
    }
}
