// Written for this build: namespaces the TxLink 2 files' usings name and no part holds (102's responses are in
// QuadeZo.ResMedTxLink2Communication itself).
namespace QuadeZo.ResMedTxLink2Communication.DeviceResponses { }
namespace Lorvitor.ComponentModel.Collections { }
namespace Lorvitor.ComponentModel.Extensions { }
