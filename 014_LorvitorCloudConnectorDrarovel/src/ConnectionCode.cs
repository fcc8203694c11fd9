/*
 * Result codes that the client's Authenticate method returns for a login attempt.
 */
namespace Lorvitor.CloudConnector.Drarovel
{
    public enum ConnectionCode
    {
        Ok,
        AuthenticationFailure,
        NoResponse
    }
}
