/*
 * Three request kinds, named after the HTTP verbs Get, Put and Post.
 */
namespace Lorvitor.CloudConnector.Drarovel
{
    public enum RequestType
    {
        Get,
        Put,
        Post
    }
}
