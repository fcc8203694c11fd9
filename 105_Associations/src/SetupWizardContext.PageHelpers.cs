// Written from its callers: the bodies of the compiler-made helper classes of the wizard pages (SetupWizardContext.cs
// holds their fields only): a progress update applied on the page's thread, and the selector of a rule view's rule.
using System;
using Associations.Core.Models;
using Lorvitor.Framework.Associations.Arousals;

internal sealed partial class ProgressResultsPage
{
    private sealed partial class ProgressState
    {
        public void Apply() => Page.progressBar.Value = (int)(Page.progressBar.Maximum * Math.Min(1.0, Math.Max(0.0, Value)));
    }
}

internal sealed partial class SignalRunPage
{
    private sealed partial class SignalProgressState
    {
        public void Apply() => Page.progressBar.Value = (int)(Page.progressBar.Maximum * Math.Min(1.0, Math.Max(0.0, Value)));
    }
}

internal sealed partial class RulesSettingsPage
{
    private sealed partial class RuleSelectorCache
    {
        public IMarkerRule SelectRule(RuleControl control) => control.Rule;
    }
}
