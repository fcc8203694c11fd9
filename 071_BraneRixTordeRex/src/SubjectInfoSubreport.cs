/*
 * Fills a single detail section with the subject's ID, gender, species, animal group and a species
 * picture, read from Context.Workspace.Recording each time the section formats. Context must be
 * assigned before rendering, since OnFormat reads it directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;


namespace BraneRix.TordeRex
{
    public partial class SubjectInfoSubreport : DataDynamics.ActiveReports.ActiveReport3, IReportPart
    {
        IReportContext _context;

        public SubjectInfoSubreport()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        public bool KeepWithNext
        {
            get
            {
                return false;
            }
        }

        private void OnFormat(object sender, EventArgs e)
        {
            // With no workspace every field keeps its designer text, which is null.
            if (Context.Workspace != null)
            {
                ISubjectInfo subjectInfo = Context.Workspace.Recording.Info.SubjectInfo;
                tbxSubjectId.Text = subjectInfo.ID;
                tbxGender.Text = Utilities.GenderToString(subjectInfo.Gender);
                tbxSpecies.Text = subjectInfo.Species.ToString();
                // Only an active scoring supplies a group name; otherwise the group box keeps
                // whatever text it already had.
                if (Context.Workspace.Recording.Scorings.Active != null)
                {
                    tbxAnimalGroup.Text = Context.Workspace.Recording.Scorings.Active.Group.Name;
                }
                // The picture depends on both species and gender.
                picture1.Image = DrawUtilities.SpeciesImage(subjectInfo.Species, subjectInfo.Gender);
            }
        }

        public IReportContext Context
        {
            get { return _context; }
            set { _context = value; }
        }
    }
}
