  namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface
  {
      using System;
      using System.Web.Services;
      using System.Diagnostics;
      using System.Web.Services.Protocols;
      using System.Xml.Serialization;
      using System.ComponentModel;
  
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.SerializableAttribute()]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
      public class ControlGroupType {
  
          private string humidifierControlModeField;
  
          private string humidifierOperatingStateField;
  
          private string clinicalClimateControlField;
  
          private string temperatureUnitField;
  
          private string heatedTubeStatusField;
  
          /// <remarks/>
          public string HumidifierControlMode {
              get {
                  return this.humidifierControlModeField;
              }
              set {
                  this.humidifierControlModeField = value;
              }
          }
  
          /// <remarks/>
          public string HumidifierOperatingState {
              get {
                  return this.humidifierOperatingStateField;
              }
              set {
                  this.humidifierOperatingStateField = value;
              }
          }
  
          /// <remarks/>
          public string ClinicalClimateControl {
              get {
                  return this.clinicalClimateControlField;
              }
              set {
                  this.clinicalClimateControlField = value;
              }
          }
  
          /// <remarks/>
          public string TemperatureUnit {
              get {
                  return this.temperatureUnitField;
              }
              set {
                  this.temperatureUnitField = value;
              }
          }
  
          /// <remarks/>
          public string HeatedTubeStatus {
              get {
                  return this.heatedTubeStatusField;
              }
              set {
                  this.heatedTubeStatusField = value;
              }
          }
      }
  
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Web.Services.WebServiceBindingAttribute(Name="DataBind", Namespace="http://www.resmed.com.au/WebService/")]
      public class DataBind : System.Web.Services.Protocols.SoapHttpClientProtocol {
          
          private SessionCredentials sessionCredentialsValueField;
          
          private System.Threading.SendOrPostCallback openPortOperationCompleted;
          
          private System.Threading.SendOrPostCallback setInterfaceVersionOperationCompleted;
          
          private System.Threading.SendOrPostCallback getDetailsOperationCompleted;
          
          private System.Threading.SendOrPostCallback getFgDetailsOperationCompleted;
          
          private System.Threading.SendOrPostCallback getFgStatusOperationCompleted;
          
          private System.Threading.SendOrPostCallback getFgBufferedDataOperationCompleted;
          
          private System.Threading.SendOrPostCallback closePortOperationCompleted;
          
          /// <remarks/>
          public DataBind() {
              this.Url = global::Lorvitor.DeviceFrameworkFW.Properties.Settings.Default.Lorvitor_DeviceFrameworkFW_TxLinkClasses_NetworkApplianceInterface_DataBind;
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
          public event setInterfaceVersionCompletedEventHandler setInterfaceVersionCompleted;
          
          /// <remarks/>
          public event getDetailsCompletedEventHandler getDetailsCompleted;
          
          /// <remarks/>
          public event getFgDetailsCompletedEventHandler getFgDetailsCompleted;
          
          /// <remarks/>
          public event getFgStatusCompletedEventHandler getFgStatusCompleted;
          
          /// <remarks/>
          public event getFgBufferedDataCompletedEventHandler getFgBufferedDataCompleted;
          
          /// <remarks/>
          public event closePortCompletedEventHandler closePortCompleted;
          
          /// <remarks/>
          [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/openPort", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("openPortResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public openPortResponse openPort([System.Xml.Serialization.XmlElementAttribute("openPort", Namespace="http://www.resmed.com.au/WebService/")] EmptyType openPort1) {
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
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/setInterfaceVersion", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("setInterfaceVersionResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public setInterfaceVersionResponse setInterfaceVersion([System.Xml.Serialization.XmlElementAttribute("setInterfaceVersion", Namespace="http://www.resmed.com.au/WebService/")] setInterfaceVersion setInterfaceVersion1) {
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
          [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getDetails", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("getDetailsResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public getDetailsResponse getDetails([System.Xml.Serialization.XmlElementAttribute("getDetails", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getDetails1) {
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
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgDetails", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("getFgDetailsResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public getFgDetailsResponse getFgDetails([System.Xml.Serialization.XmlElementAttribute("getFgDetails", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getFgDetails1) {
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
          [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgStatus", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("getFgStatusResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public getFgStatusResponse getFgStatus([System.Xml.Serialization.XmlElementAttribute("getFgStatus", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getFgStatus1) {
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
          [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/getFgBufferedData", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("getFgBufferedDataResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public getFgBufferedDataResponse getFgBufferedData([System.Xml.Serialization.XmlElementAttribute("getFgBufferedData", Namespace="http://www.resmed.com.au/WebService/")] EmptyType getFgBufferedData1) {
              object[] results = this.Invoke("getFgBufferedData", new object[] {
                          getFgBufferedData1});
              return ((getFgBufferedDataResponse)(results[0]));
          }
          
          /// <remarks/>
          public System.IAsyncResult BegingetFgBufferedData(EmptyType getFgBufferedData1, System.AsyncCallback callback, object asyncState) {
              return this.BeginInvoke("getFgBufferedData", new object[] {
                          getFgBufferedData1}, callback, asyncState);
          }
          
          /// <remarks/>
          public getFgBufferedDataResponse EndgetFgBufferedData(System.IAsyncResult asyncResult) {
              object[] results = this.EndInvoke(asyncResult);
              return ((getFgBufferedDataResponse)(results[0]));
          }
          
          /// <remarks/>
          public void getFgBufferedDataAsync(EmptyType getFgBufferedData1) {
              this.getFgBufferedDataAsync(getFgBufferedData1, null);
          }
          
          /// <remarks/>
          public void getFgBufferedDataAsync(EmptyType getFgBufferedData1, object userState) {
              if ((this.getFgBufferedDataOperationCompleted == null)) {
                  this.getFgBufferedDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFgBufferedDataOperationCompleted);
              }
              this.InvokeAsync("getFgBufferedData", new object[] {
                          getFgBufferedData1}, this.getFgBufferedDataOperationCompleted, userState);
          }
          
          private void OngetFgBufferedDataOperationCompleted(object arg) {
              if ((this.getFgBufferedDataCompleted != null)) {
                  System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                  this.getFgBufferedDataCompleted(this, new getFgBufferedDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
              }
          }
          
          /// <remarks/>
          [System.Web.Services.Protocols.SoapHeaderAttribute("SessionCredentialsValue")]
          [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/closePort", ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare, Use=System.Web.Services.Description.SoapBindingUse.Literal)]
          [return: System.Xml.Serialization.XmlElementAttribute("closePortResponse", Namespace="http://www.resmed.com.au/WebService/")]
          public closePortResponse closePort([System.Xml.Serialization.XmlElementAttribute("closePort", Namespace="http://www.resmed.com.au/WebService/")] EmptyType closePort1) {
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
                  this.closePortOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclosePortOperationCompleted);
              }
              this.InvokeAsync("closePort", new object[] {
                          closePort1}, this.closePortOperationCompleted, userState);
          }
          
          private void OnclosePortOperationCompleted(object arg) {
              if ((this.closePortCompleted != null)) {
                  System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                  this.closePortCompleted(this, new closePortCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
              }
          }
          
          /// <remarks/>
          public new void CancelAsync(object userState) {
              base.CancelAsync(userState);
          }
          protected override global::System.Net.WebRequest GetWebRequest(global::System.Uri uri) {
              System.Net.HttpWebRequest webRequest = ((System.Net.HttpWebRequest)(base.GetWebRequest(uri)));
              webRequest.ReadWriteTimeout = 15 * 1000;
              webRequest.Timeout = 15 * 1000;
              return webRequest;
          }
      }
  
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.SerializableAttribute()]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
      public class EmptyType {
      }
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.SerializableAttribute()]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
      public class EventType {
  
          private EventInfoType eventType1Field;
  
          private string eventIdField;
  
          private System.DateTime timestampField;
  
          private string dataField;
  
          /// <remarks/>
          [System.Xml.Serialization.XmlElementAttribute("EventType")]
          public EventInfoType EventType1 {
              get {
                  return this.eventType1Field;
              }
              set {
                  this.eventType1Field = value;
              }
          }
  
          /// <remarks/>
          public string EventId {
              get {
                  return this.eventIdField;
              }
              set {
                  this.eventIdField = value;
              }
          }
  
          /// <remarks/>
          public System.DateTime Timestamp {
              get {
                  return this.timestampField;
              }
              set {
                  this.timestampField = value;
              }
          }
  
          /// <remarks/>
          public string Data {
              get {
                  return this.dataField;
              }
              set {
                  this.dataField = value;
              }
          }
      }
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.SerializableAttribute()]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
      public class FastStreamDataType {
  
          private StreamDataRowType[] rowField;
  
          private string signalsField;
  
          private System.DateTime startField;
  
          private string ms_incField;
  
          /// <remarks/>
          [System.Xml.Serialization.XmlElementAttribute("Row")]
          public StreamDataRowType[] Row {
              get {
                  return this.rowField;
              }
              set {
                  this.rowField = value;
              }
          }
  
          /// <remarks/>
          [System.Xml.Serialization.XmlAttributeAttribute()]
          public string signals {
              get {
                  return this.signalsField;
              }
              set {
                  this.signalsField = value;
              }
          }
  
          /// <remarks/>
          [System.Xml.Serialization.XmlAttributeAttribute()]
          public System.DateTime start {
              get {
                  return this.startField;
              }
              set {
                  this.startField = value;
              }
          }
  
          /// <remarks/>
          [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
          public string ms_inc {
              get {
                  return this.ms_incField;
              }
              set {
                  this.ms_incField = value;
              }
          }
      }
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.SerializableAttribute()]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
      public class FgAlarmSettingsType {
  
          private int alarmIdField;
  
          private bool enableField;
  
          private bool enableFieldSpecified;
  
          private float thresholdField;
  
          private bool thresholdFieldSpecified;
  
          /// <remarks/>
          public int AlarmId {
              get {
                  return this.alarmIdField;
              }
              set {
                  this.alarmIdField = value;
              }
          }
  
          /// <remarks/>
          public bool Enable {
              get {
                  return this.enableField;
              }
              set {
                  this.enableField = value;
              }
          }
  
          /// <remarks/>
          [System.Xml.Serialization.XmlIgnoreAttribute()]
          public bool EnableSpecified {
              get {
                  return this.enableFieldSpecified;
              }
              set {
                  this.enableFieldSpecified = value;
              }
          }
  
          /// <remarks/>
          public float Threshold {
              get {
                  return this.thresholdField;
              }
              set {
                  this.thresholdField = value;
              }
          }
  
          /// <remarks/>
          [System.Xml.Serialization.XmlIgnoreAttribute()]
          public bool ThresholdSpecified {
              get {
                  return this.thresholdFieldSpecified;
              }
              set {
                  this.thresholdFieldSpecified = value;
              }
          }
      }
  
      /// <remarks/>
      [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
      [System.SerializableAttribute()]
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.resmed.com.au/WebService/")]
      public class FgInfoType {
  
          private string operationModeField;
  
          private string serialNoField;
  
          private string sWVersionField;
  
          private string bLVersionField;
  
          private string familyField;
  
          private string productTypeField;
  
          private string productNameField;
  
          private string productCodeField;
  
          private string pCBNoField;
  
          private string clinicalSchemeField;
  
          private string activeProfileField;
  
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
          public string SerialNo {
              get {
                  return this.serialNoField;
              }
              set {
                  this.serialNoField = value;
              }
          }
  
          /// <remarks/>
          public string SWVersion {
              get {
                  return this.sWVersionField;
              }
              set {
                  this.sWVersionField = value;
              }
          }
  
          /// <remarks/>
          public string BLVersion {
              get {
                  return this.bLVersionField;
              }
              set {
                  this.bLVersionField = value;
              }
          }
  
          /// <remarks/>
          public string Family {
              get {
                  return this.familyField;
              }
              set {
                  this.familyField = value;
              }
          }
  
          /// <remarks/>
          public string ProductType {
              get {
                  return this.productTypeField;
              }
              set {
                  this.productTypeField = value;
              }
          }
  
          /// <remarks/>
          public string ProductName {
              get {
                  return this.productNameField;
              }
              set {
                  this.productNameField = value;
              }
          }
  
          /// <remarks/>
          public string ProductCode {
              get {
                  return this.productCodeField;
              }
              set {
                  this.productCodeField = value;
              }
          }
  
          /// <remarks/>
          public string PCBNo {
              get {
                  return this.pCBNoField;
              }
              set {
                  this.pCBNoField = value;
              }
          }
  
          /// <remarks/>
          public string ClinicalScheme {
              get {
                  return this.clinicalSchemeField;
              }
              set {
                  this.clinicalSchemeField = value;
              }
          }
  
          /// <remarks/>
          public string ActiveProfile {
              get {
                  return this.activeProfileField;
              }
              set {
                  this.activeProfileField = value;
              }
          }
      }
  }
