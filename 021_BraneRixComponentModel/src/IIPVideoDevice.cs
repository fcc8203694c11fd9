/*
 * A video device that additionally reports an IPAddress.
 */
namespace BraneRix.ComponentModel
{
	#region Namespaces

	using System.Net;


    #endregion

    public interface IIPVideoDevice : IVideoDevice
	{
		IPAddress IPAddress { get; }
	}
}
