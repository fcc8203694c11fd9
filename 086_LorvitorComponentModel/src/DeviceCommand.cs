/*
 * Base for device commands whose command string defaults to ToString.
 */
namespace Lorvitor.ComponentModel
{
	public abstract class DeviceCommand
	{
		public virtual string GetCommandString()
		{
			return ToString();
		}
	}
}
