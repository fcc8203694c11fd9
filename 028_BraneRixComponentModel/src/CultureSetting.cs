using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace BraneRix.ComponentModel
{
    [DesignerCategory("Code")]
    [DebuggerStepThrough()]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    partial class CultureSetting
    {
    }
}
