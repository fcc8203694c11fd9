using System;

namespace Lorvitor.ComponentModel
{
    public static class UrlExtension
    {
        public static string UriWithPrefix(this Uri uri)
        {
            return uri.Scheme + "://" + uri.Authority;
        }
    }
}
