/*
 * Declares a function that maps a Period to an apnea type.
 */
using Lorvitor.ComponentModel;
namespace BraneRix.DetectorLibrary.Phases {
	public delegate Components.ApneaType ApneaClassifier(Period period);
}
