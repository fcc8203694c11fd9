namespace Lorvitor.ComponentModel.Cloud
{
	/// <summary>
	/// Cloud active scoring manager. 
	/// </summary>
	public interface ICloudActiveScoring
	{
		/// <summary>
		/// Returns true, as long as the active scoring queue has no more items
		/// </summary>
		bool IsQueueEmpty();
	}
}
