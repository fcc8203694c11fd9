/*
 * Rewrites the text of every Label and TextBox in an ActiveReports control collection through
 * Utilities.FixTranslationText, passing each control's name. All other control types are left as
 * they are.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using DataDynamics.ActiveReports;

namespace BraneRix.PSGReportParts
{
    class Utils
    {
        internal static void UpdateTranslations(ControlCollection items)
        {
            foreach (ARControl item in items)
            {
                if (item is Label)
                {
                    (item as Label).Text = 
                        Utilities.FixTranslationText((item as Label).Text, item.Name);
                }
                else if (item is TextBox)
                {
                    (item as TextBox).Text = 
                        Utilities.FixTranslationText((item as TextBox).Text, item.Name);
                }
            }
        }
    }
}
