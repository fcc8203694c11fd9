// Written for this build: the namespace of the TxLink SOAP proxies, which TxLink2Pump's usings name.
namespace Lorvitor.DeviceFrameworkFW.DataPumps.TxLinkClasses.NetworkApplianceInterface { }
