/*
 * Binds the generic selector to the system network-interface wrapper.
 */
using BraneRix.Licensing;

namespace BraneRix.Licensing
{
	public class MacAddressSelector : MacAddressSelectorImpl<NetworkInterfaceWrapper>
	{
		public MacAddressSelector()
		{
		}
	}
}
