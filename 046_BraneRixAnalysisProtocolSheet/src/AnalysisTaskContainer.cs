/*
 * Hosts an analysis task pane inside a DetectorPropertyPageHost in place of the base container's
 * default task container, while passing the title, id, colours and selection flag through
 * unchanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;

namespace BraneRix.AnalysisProtocolSheet
{
    [DesignTimeVisible(false)]
    public class AnalysisTaskContainer : TaskPaneContainer
    {
        public AnalysisTaskContainer(UserControl taskPane, String title, String id, Color backColor, Color captionColor,
            Boolean showSelection)
            : base(taskPane, title, id, backColor, captionColor, showSelection)
        {
        }

        protected override UserControl CreateTaskContainer(UserControl taskPane)
        {
            return new DetectorPropertyPageHost(taskPane);
        }
    }
}
