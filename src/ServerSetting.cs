using System;

/// <summary>
/// The ROULETTE_SERVER setting: when set (for example http://127.0.0.1:3001) it replaces the scheme, host and port
/// of each server address the game names; unset, the addresses stay as written.
/// </summary>
public static class ServerSetting
{
    public static string Apply(string url)
    {
        string server = Environment.GetEnvironmentVariable("ROULETTE_SERVER");
        if (string.IsNullOrEmpty(server))
            return url;
        int start = url.IndexOf("://", StringComparison.Ordinal) + 3;
        int path = url.IndexOf('/', start);
        return server.TrimEnd('/') + (path < 0 ? "" : url.Substring(path));
    }
}
