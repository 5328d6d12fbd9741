/*
 * Chooses whether OAuth parameters go in the Authorization header or among the request parameters.
 */
namespace Enough.OAuth
{
    public enum OAuthAuthorizationPosition
    {
        Header, InParameters
    }
}
