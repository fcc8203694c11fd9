/*
 * Lists the three apnea categories: obstructive, central and mixed.
 */
namespace BraneRix.DetectorLibrary.Phases {
	public enum ApneaType {
		Obstructive,
		Central,
		Mixed
	}
}
