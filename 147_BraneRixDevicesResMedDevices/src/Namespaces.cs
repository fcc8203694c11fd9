// Namespaces the TxLink 2 files' usings name, written from those usings.
namespace QuadeZo.ResMedTxLink2Communication.DeviceResponses { }
namespace Lorvitor.ComponentModel.Collections { }
namespace Lorvitor.ComponentModel.Extensions { }
