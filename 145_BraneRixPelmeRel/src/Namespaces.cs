// Written from its callers: namespaces that the files import and that no part declares (the types they
// use are elsewhere or written here). Declared empty so the using directives resolve.
namespace BraneRix.UI.Forms.Themes { }
namespace BraneRix.UI.Forms.Controls.Buttons { }
namespace Lorvitor.Settings { }
namespace Lorvitor.ApplicationModel.Scoring { }
namespace Lorvitor.SignalProcessing.Preprocessing { }
namespace ScoringEngine.Core.Enums { }
namespace Lorvitor.ScoringEngine.Core.Settings { }
namespace Lorvitor.ComponentModel.Hypnogram { }
namespace Lorvitor.CommonImages.Images16x16 { }
namespace BraneRix.UI.Forms.ResultView { }
namespace Lorvitor.MedicalSheetsMetaData { }
namespace Lorvitor.Signals { }
namespace Lorvitor.ApplicationModel.Controls.Viewing { }
