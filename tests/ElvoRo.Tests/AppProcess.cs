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
    public static async Task<string> RunAsync(string phone, string? backendUrl, params string[] commands)
    {
        // The app's own output folder: the test folder also holds the web server's framework choices.
        var testOutput = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var app = Path.Combine(testOutput.Parent!.Parent!.Parent!.Parent!.Parent!.FullName,
            "001_ElvoRo", "bin", testOutput.Parent.Name, testOutput.Name, Path.GetFileName(typeof(App).Assembly.Location));
        var start = new ProcessStartInfo("dotnet", $"\"{app}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            Environment = { ["ELVORO_DATA_DIR"] = phone },
        };
        if (backendUrl != null)
        {
            start.Environment["ELVORO_BACKEND_URL"] = backendUrl;
        }
        using var process = Process.Start(start)!;
        foreach (var command in commands)
        {
            await process.StandardInput.WriteLineAsync(command);
        }
        process.StandardInput.Close();

        var output = process.StandardOutput.ReadToEndAsync();
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(120));
        await process.WaitForExitAsync(timeout.Token);
        return await output;
    }
}
