using System.Diagnostics;

namespace ElvoRo.Tests;

/// <summary>
/// The program as a user starts it: the app on the stand-in phone, in a process of its own,
/// driven through its text screen.
/// </summary>
public static class AppProcess
{
    /// <summary>
    /// Starts the program on the phone's data folder, types the commands and returns everything
    /// the screen showed.
    /// </summary>
    public static Task<string> RunAsync(string phone, string? backendUrl, params string[] commands)
        => RunAsync(phone, backendUrl, commands.Cast<object>().ToArray());

    /// <summary>
    /// As above; an action among the commands runs once the screen shows what the last `wait`
    /// before it waited for (a change on the shop's side while the app runs).
    /// </summary>
    public static Task<string> RunAsync(string phone, string? backendUrl, params object[] steps)
        => RunAsync(phone, backendUrl, new Dictionary<string, string>(), steps);

    /// <summary>
    /// As above, with more of the phone's settings (environment variables).
    /// </summary>
    public static async Task<string> RunAsync(string phone, string? backendUrl, IReadOnlyDictionary<string, string> settings, params object[] steps)
    {
        // The app's own output folder: the test folder also holds the web server's framework choices.
        var testOutput = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var app = Path.Combine(testOutput.Parent!.Parent!.Parent!.Parent!.Parent!.FullName,
            "ElvoRo", "bin", testOutput.Parent.Name, testOutput.Name, Path.GetFileName(typeof(App).Assembly.Location));
        var start = new ProcessStartInfo("dotnet", $"\"{app}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            Environment = { ["ELVORO_DATA_DIR"] = phone },
        };
        foreach (var (name, value) in settings)
        {
            start.Environment[name] = value;
        }
        if (backendUrl != null)
        {
            start.Environment["ELVORO_BACKEND_URL"] = backendUrl;
            // The store's page of the app comes from the same server's store stand-in.
            start.Environment["ELVORO_STORE_URL"] = backendUrl;
        }
        using var process = Process.Start(start)!;
        var screen = new System.Text.StringBuilder();
        var reading = Task.Run(async () =>
        {
            var buffer = new char[4096];
            int read;
            while ((read = await process.StandardOutput.ReadAsync(buffer)) > 0)
            {
                lock (screen) screen.Append(buffer, 0, read);
            }
        });
        string? waitedFor = null;
        foreach (var step in steps)
        {
            if (step is Action action)
            {
                for (var i = 0; i < 600 && waitedFor != null && !Shown(screen, waitedFor); i++) await Task.Delay(100);
                action();
                continue;
            }
            var command = (string)step;
            if (command.StartsWith("wait ", StringComparison.Ordinal)) waitedFor = command[5..];
            await process.StandardInput.WriteLineAsync(command);
            await process.StandardInput.FlushAsync();
        }
        process.StandardInput.Close();

        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(180));
        try
        {
            await process.WaitForExitAsync(timeout.Token);
        }
        catch (OperationCanceledException)
        {
            // The phone hangs: what it showed last says where.
            process.Kill(true);
            lock (screen) throw new TimeoutException(screen.ToString()[Math.Max(0, screen.Length - 4000)..]);
        }
        await reading;
        lock (screen) return screen.ToString();
    }

    private static bool Shown(System.Text.StringBuilder screen, string text)
    {
        lock (screen) return screen.ToString().Contains(text, StringComparison.OrdinalIgnoreCase);
    }
}
