/*
 * Exercises two parts of the VLink interface. VLinkSchedules saves entries to a SQLite file, and a
 * new instance reads them back. The add-field dialog's label-edit handler is reached through
 * reflection on its private constructor, field and method.
 */
using System;
using System.IO;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.VLINKInterface;
using Xunit;

namespace Tests
{
    // The VLink keeps the patients it scheduled from the hospital's list in its SQLite file (VLinkSchedule.ndb):
    // entries saved are read back with their subject, one per study number, and those not updated for 60 days drop out.
    public class VLinkTests
    {
        /// <summary>
        /// Builds an entry with a fixed schedule date and a subject whose ID is "P-" plus the study
        /// number, so the read-back checks can rely on those values.
        /// </summary>
        static VLinkScheduleEntry Entry(string study, string type, DateTime updated, string last) => new VLinkScheduleEntry
        {
            StudyNumber = study, StudyType = type, ScheduleDate = new DateTime(2026, 12, 20, 21, 0, 0), LastUpdate = updated,
            SubjectInfo = new SubjectInfo { ID = "P-" + study, LastName = last, FirstName = "Eva" }
        };

        [Fact]
        public void Schedules_are_kept_in_sqlite_one_per_study_number_and_stale_ones_are_dropped()
        {
            var path = Path.Combine(Path.GetTempPath(), "vlink-" + Guid.NewGuid().ToString("N") + ".ndb");
            var schedules = new VLinkSchedules(path);
            schedules.AddEntry(Entry("S1", "Recording", DateTime.Now, "Lund"), true);
            // A second entry whose study number differs only in case, added with false, adds no
            // third entry and leaves the first one's subject in place, as the read-back shows.
            schedules.AddEntry(Entry("s1", "Recording", DateTime.Now, "Ignored"), false);
            schedules.AddEntry(Entry("S2", "Review", DateTime.Now.AddDays(-61), "Old"), true);
            schedules.Save();

            var read = new VLinkSchedules(path);
            read.Load();
            Assert.Equal(new[] { "S1", "S2" }, read.Entries.Select(e => e.StudyNumber).OrderBy(s => s));
            var s1 = read.FindEntry("S1");
            Assert.Equal("Lund", s1.SubjectInfo.LastName);
            Assert.Equal("P-S1", s1.SubjectInfo.ID);
            Assert.Equal(new DateTime(2026, 12, 20, 21, 0, 0), s1.ScheduleDate);

            // S2 was last updated 61 days ago, past the 60-day limit, so exactly one record is
            // removed and that count is returned.
            Assert.Equal(1, read.RemoveStaleRecords());
            Assert.True(read.RemoveEntry("S1"));
            Assert.Empty(read.Entries);
        }

        [Fact]
        public void Editing_a_field_name_without_changing_it_keeps_the_field()
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The single non-public constructor is invoked with a null argument, and the ListView
            // and the handler are then read by their private names.
            using (var dialog = (VLinkAddFieldDialog)typeof(VLinkAddFieldDialog).GetConstructors(flags).Single().Invoke(new object[] { null }))
            {
                var list = (System.Windows.Forms.ListView)typeof(VLinkAddFieldDialog).GetField("_fieldsListView", flags).GetValue(dialog);
                var afterLabelEdit = typeof(VLinkAddFieldDialog).GetMethod("_fieldsListView_AfterLabelEdit", flags);
                list.Items.Add("PatientId");
                // Escape, or Enter on the unchanged name: no new label
                afterLabelEdit.Invoke(dialog, new object[] { list, new System.Windows.Forms.LabelEditEventArgs(0) });
                // The one-argument LabelEditEventArgs has a null Label, and the field stays listed
                // in Fields.
                Assert.Equal(new[] { "PatientId" }, dialog.Fields);
                // the name cleared
                afterLabelEdit.Invoke(dialog, new object[] { list, new System.Windows.Forms.LabelEditEventArgs(0, "") });
                // An empty label, unlike a null one, removes the field, so Fields ends up empty.
                Assert.Empty(dialog.Fields);
            }
        }
    }
}
