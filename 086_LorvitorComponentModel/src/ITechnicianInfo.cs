/*
 * Technician name and notes, copied with Clone and saved to or loaded from an IData store.
 */
namespace Lorvitor.ComponentModel
{
	public interface ITechnicianInfo
	{
		string FullName { get; set; }
		string Notes { get; set; }
		ITechnicianInfo Clone();
		void Save(IData data);
		void Load(IData data);
	}
}
