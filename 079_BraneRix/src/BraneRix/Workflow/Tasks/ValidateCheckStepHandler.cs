/*
 * Defines the callback shape taking a sender object and CheckStateArgs.
 */
using System.Runtime.CompilerServices;

namespace BraneRix.Workflow.Tasks
{
	public delegate void ValidateCheckStepHandler(object sender, CheckStateArgs args);
}
