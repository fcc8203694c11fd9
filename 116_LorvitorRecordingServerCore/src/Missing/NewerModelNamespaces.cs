// Written for this build (in no part): the namespaces of a newer generation of the data model that 116's cloud recording
// imports. Their types stand in the program's own model under Lorvitor.ComponentModel (086/081) and 155's scoring
// engine, which the same files import too; so these namespaces are declared empty, for the files' using directives.
namespace Lorvitor.Core { }
namespace Lorvitor.Core.DataContainer { }
namespace Lorvitor.Core.Interfaces { }
namespace Lorvitor.Core.Scorings { }
namespace Lorvitor.Database { }
namespace Lorvitor.Database.SQLite { }
namespace Lorvitor.ComponentModel.BraneRix.DataEngine.Interfaces { }
namespace Lorvitor.ComponentModel.BraneRix.DataEngine.Signals { }
namespace Lorvitor.ComponentModel.BraneRix.DataEngine.Scorings { }
namespace Lorvitor.ComponentModel.BraneRix.DataEngine.Utilities { }
namespace Lorvitor.ComponentModel.StorageManagement { }
namespace Lorvitor.RecordingServerCore.Model.Markers { }
namespace Lorvitor.Xml { }
namespace Lorvitor.SystemUtilities.Layout { }
namespace Lorvitor.ScoringEngine.Filters { }
namespace Validate { }
namespace Lorvitor.ComponentModel.DeviceEventCounters { }
namespace Lorvitor.Cloud.RecordingServerGrpc { }
