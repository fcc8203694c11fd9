/*
 * Drives the event-categories dialog on a clone of one category's settings and the event type
 * names in use. It checks that added names are trimmed and not duplicated, that a category in use
 * survives removal, and that the original settings stay unchanged.
 */
using System.Linq;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The event-categories dialog (EventTypeEditor's "Add categories"), through its own class.
    public class EventCategoriesDialogTests
    {
        [Fact]
        public void Categories_dialog_adds_a_new_category_and_removes_only_one_that_no_event_type_uses()
        {
            var classes = new SettingsProperties("EventClass", "tester");
            classes.Name = "resp";
            classes.SetValue("Label", "Respiratory");

            using (var dialog = new EditEventCategoriesDialog(classes.Clone(), new[] { "resp-apnea" }))
            {
                dialog.AddCategory(" Snore ");
                // Expected to match resp ignoring case, so nothing is added.
                dialog.AddCategory("RESP");
                Assert.Equal(new[] { "resp", "Snore" }, dialog.Properties.GetNames().OrderBy(n => n).ToArray());

                // Kept, because the event type resp-apnea counts as using it.
                dialog.RemoveCategory("resp");
                dialog.RemoveCategory("Snore");
                Assert.Equal(new[] { "resp" }, dialog.Properties.GetNames());
            }
            Assert.Equal(new[] { "resp" }, classes.GetNames());
        }
    }
}
