/*
 * Maps keys to display text; an unknown key comes back unchanged as its own text.
 */
using System.Collections.Generic;

public static class XLocalization
{
    private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "not_connection", "No internet connection" }
    };

    public static string Get(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
