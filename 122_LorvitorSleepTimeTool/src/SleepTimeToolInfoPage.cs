/*
 * Wizard page that introduces the sleep time tool. After InitializeComponent creates the labels,
 * it fills the title, description and three labels from shared strings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using BraneRix.UI.Forms;

namespace Lorvitor.SleepTimeTool
{
	public partial class SleepTimeToolInfoPage : WizardPage
	{
		public SleepTimeToolInfoPage()
		{
			InitializeComponent();

			Title = Strings.SleepTimeTool;
			Description = Strings.SleepTimeInitialization;
			infoLabel.Text = Strings.SleepTimeToolInfoText;
			infoLabel2.Text = Strings.SleepTimeToolRecommendation;
			infoLabel3.Text = Strings.SleepTimeToolQuestion;
		}
	}
}
