// Written from its callers: namespaces the part's usings name (another generation's data engine).
namespace BraneRix.DataEngine.DataEntities { }
namespace BraneRix.DataEngine.TemplateSupport { }
