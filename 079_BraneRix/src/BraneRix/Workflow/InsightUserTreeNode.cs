/*
 * Declares a node type with no members beyond what its base supplies.
 */
using BraneRix.UI.Forms;

namespace BraneRix.Workflow
{
    public class InsightUserTreeNode : TaskInsightViewTreeNode
    {
    }
}
