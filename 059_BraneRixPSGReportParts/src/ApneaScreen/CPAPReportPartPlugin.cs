/*
 * Supplies the ReportPartPlugin base with the apnea screen CPAP/BiPAP report part's category,
 * thumbnail, name, fixed identifier and version, and creates that part on request.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary;
using BraneRix.ParameterLibrary;
using BraneRix.UI.Forms;

namespace BraneRix.PSGReportParts.ApneaScreen
{
	public sealed class CPAPReportPartPlugin
		: ReportPartPlugin
	{
		public override string Category
		{
			get { return Strings.Report_ApneaScreenCategory; }
		}

		public override System.Drawing.Image Thumbnail
		{
			get { return Properties.Resources.ApneaScreenCPAPReport; }
		}

		/// <summary>
		/// The workspace argument is not used, and each call builds a new, separate CPAPReportPart.
		/// </summary>
		public override IReportPart CreateReportPart(IWorkspace workspace)
		{
			return new CPAPReportPart();
		}

        public override string ID
        {
            get { return "BraneRix.ReportPart.ApneaScreenCPAP";  }
        }

		public override string Name
		{
			get { return Strings.Report_ApneaScreenCPAPBiPAPReport; }
		}

        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

		public override Control CreateEditor()
		{
			// Returning null means this part offers no editor control.
			return null;
		}
	}
}
