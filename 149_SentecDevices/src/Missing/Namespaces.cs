// Written from its callers: namespaces the part's usings name and no part holds (another generation's data engine).
namespace BraneRix.DataEngine.DataEntities { }
namespace BraneRix.DataEngine.TemplateSupport { }
