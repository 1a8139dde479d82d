using System.Diagnostics;

namespace ElvoRo.Tests;

/// <summary>
/// The program as a user starts it: the app on the stand-in phone, driven through its text screen
/// in a process of its own, on an empty data folder.
/// </summary>
public class AppStartTests : IDisposable
{
    private readonly string _phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task EmptyPhone_ShowsRegistration_AndRegisteringShowsThePrivacyPage()
    {
        var screen = await RunAppAsync("tap Registrieren");

        var register = screen.IndexOf("[RegisterPage]", StringComparison.Ordinal);
        var privacy = screen.IndexOf("[DatenschutzPage]", StringComparison.Ordinal);
        Assert.True(register >= 0, screen);
        Assert.True(privacy > register, screen);
    }

    /// <summary>
    /// Starts the program, types the commands and returns everything the screen showed.
    /// </summary>
    private async Task<string> RunAppAsync(params string[] commands)
    {
        // The app's own output folder: this one also holds the web server's framework choices.
        var testOutput = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var app = Path.Combine(testOutput.Parent!.Parent!.Parent!.Parent!.Parent!.FullName,
            "001_ElvoRo", "bin", testOutput.Parent.Name, testOutput.Name, Path.GetFileName(typeof(App).Assembly.Location));
        var start = new ProcessStartInfo("dotnet", $"\"{app}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            Environment = { ["ELVORO_DATA_DIR"] = _phone },
        };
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
