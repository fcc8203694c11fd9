/*
 * Cancelable event data in which a handler can set a user name and password.
 */
namespace Lorvitor.CloudConnector.Drarovel.Model
{
	public class LoginRequiredEventArgs : System.ComponentModel.CancelEventArgs
	{
		public string UserName { get; set; }

		public string Password { get; set; }
	}
}
