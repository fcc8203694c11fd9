// Written from its callers AutomationPage.HelpID and InterpretationNotesEditor.HelpID:
// the help topics the settings pages name. The topic numbers did not come with the parts; the new API's
// help opens the manual whatever the number.
namespace BraneRix.UI.Forms
{
    public enum HelpKeyword
    {
        AutomationSettings,
        InterpretationNotes
    }
}
