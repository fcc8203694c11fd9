// Written from its callers: namespaces the part's usings name (another generation's application and
// messaging model, the docking fork); no type of them is used.
namespace Lorvitor.ApplicationModel.ExtensionMethods { }
namespace Lorvitor.ApplicationModel.Enumerations { }
namespace Lorvitor.ApplicationModel.WizardFramework { }
namespace Lorvitor.ComponentModel.ClientLib { }
namespace Lorvitor.Messaging { }
namespace Lorvitor.Messaging.SystemMessages { }
namespace BraneRix.UI.Forms.WeifenLuo.WinFormsUI.Docking { }
namespace Lorvitor.Messaging.SystemMessages.ComponentManager { }
namespace Lorvitor.Messaging.SystemMessages.DA { }
