using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.CommonStrings;
using LorvitorProcessing = Lorvitor.SignalProcessing;
using Lorvitor.SignalProcessing.Library;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Core;




namespace BraneRix.SignalSheets.Core {
	/// <summary>
	/// Implements a signal formatting options editor that allows the user to pick one or more signal sources to apply common properties to.
	/// </summary>
	internal class SignalFormattingEditor : BaseSignalFormattingEditor {
		SignalPropertiesControl _control;
		/// <summary>
		/// Caption under which this editor is listed.
		/// </summary>
		public override string Name {
			get { return Strings.Signal; }
		}

		public override void ApplyChanges() {
			// CreateUI must have run first, because the control exists only from then on.
			_control.ApplyValues();
		}

		public override UserControl CreateUI(IWorkspace workspace) {
			_control = new SignalPropertiesControl(this);
			return _control;
		}
	}

}
