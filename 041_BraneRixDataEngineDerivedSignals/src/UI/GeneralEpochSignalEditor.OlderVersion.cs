/*
 * Constructors for an editor control derived from GenericDerivedSignalEditor: one hands a
 * description string to the base, the other uses the base default, and both then call
 * InitializeComponent.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    public partial class GeneralEpochSignalEditor : GenericDerivedSignalEditor
    {
         public GeneralEpochSignalEditor(string description)
            : base(description)
        {
            InitializeComponent();
        }
        public GeneralEpochSignalEditor()
        {
            InitializeComponent();
        }

        
    }
}
