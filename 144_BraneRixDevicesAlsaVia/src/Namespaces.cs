// Namespaces the files import (nothing of them is used: the files' types come from the others).
namespace Lorvitor.Properties { }
namespace Lorvitor.DataManagement.Utilites.LogHelper { }
namespace Lorvitor.DataManagementFW.UIExtensions { }
namespace BraneRix.UI.Forms.Controls.RecordingManager { }
