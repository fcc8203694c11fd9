/*
 * Handler able to cancel an upload in progress.
 */
namespace Lorvitor.ApplicationModel
{
	public interface ICloudHandler
	{
		void CancelUpload();
	}
}
