namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Task Window visibility option
	/// </summary>
	public enum TaskWindowVisibilityOption
	{
        /// <summary>
        /// Defines visible task window
        /// </summary>
        Show = 1,

        /// <summary>
        /// Defines hidden task window
        /// </summary>
        Hide = 2
	}
}
