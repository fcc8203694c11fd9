using System.Drawing;
namespace BraneRix.ComponentModel
{
    public interface IWorkflowWizardPage
    {
        /// <summary>
        /// The title to be shown for the wizard
        /// </summary>
        string Title { get; }

        /// <summary>
        /// The description to be shown for the wizard
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The image of the wizard
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Get or set the associated layer for the wizard
        /// </summary>
        WorkflowTask Step { get; set; }
    }
}
