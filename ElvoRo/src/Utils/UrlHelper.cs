using System;

namespace ElvoRo.Utils;

public static class UrlHelper
{
    public static string GetUrlWithScheme(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return string.Empty;
        }

        return !url.StartsWith("http://") && !url.StartsWith("https://") ? "http://" + url : url;
    }

    public static string RemoveSheme(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return string.Empty;
        }

        url = RemoveScheme(url, "http://www.");
        url = RemoveScheme(url, "https://www.");
        url = RemoveScheme(url, "http://");
        url = RemoveScheme(url, "https://");
        url = RemoveScheme(url, "www.");

        return url;
    }

    /// <summary>
    /// Strips the given prefix only once and only at the start; other text is returned unchanged.
    /// </summary>
    private static string RemoveScheme(string url, string startStringToRemove)
    {
        if (url is null)
        {
            return string.Empty;
        }

        if (url.StartsWith(startStringToRemove))
        {
            return url.Substring(startStringToRemove.Length);
        }

        return url;
    }
}
