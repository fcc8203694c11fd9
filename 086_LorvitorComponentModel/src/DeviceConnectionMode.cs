/*
 * Background takes Emulator's value (0) plus one, so it equals Recording and Device (1).
 */
namespace Lorvitor.ComponentModel
{
	public enum DeviceConnectionMode
	{
        Viewing,
		Recording,
		Device = Recording, Emulator = Viewing,
		Background
	}
}
