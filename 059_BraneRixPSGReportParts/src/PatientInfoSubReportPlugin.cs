/*
 * Describes the patient information report part to its host through a category, thumbnail, fixed
 * identifier, name and version, and builds a new PatientInfoSubReport on each request.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using BraneRix.CommonStrings;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.PSGReportParts.Properties;



namespace BraneRix.PSGReportParts
{
	public class PatientInfoSubReportPlugin : ReportPartPlugin
	{
		#region ReportPartPlugin Members

		public override string Category
		{
			get
			{
				return Strings.CategoryInformation;
			}
		}

		public override System.Drawing.Image Thumbnail
		{
			get
			{
				return Resources.Patientinfo;
			}
		}

		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			// The workspace argument is not used; each call returns a separate part instance.
			return new PatientInfoSubReport();
		}

		public override string ID
		{
			get { return "BraneRix.ReportPart.PatientInformation"; }
		}

		public override string Name
		{
			get { return Strings.Report_PatientInfoName; }
		}

		public override Version Version
		{
			// A new Version object is built on each read, always 1.0.0.
			get { return new System.Version(1, 0, 0); }
		}

		public override Control CreateEditor()
		{
			// Returns null, so this part offers no editor control.
			return null;
		}

		#endregion
	}
}
