namespace ElvoRo.Tests;

/// <summary>
/// The program as a user starts it, on an empty data folder.
/// </summary>
public class AppStartTests : IDisposable
{
    private readonly string _phone = Directory.CreateTempSubdirectory("elvoro-phone").FullName;

    public void Dispose() => Directory.Delete(_phone, true);

    [Fact]
    public async Task EmptyPhone_ShowsRegistration_AndRegisteringShowsThePrivacyPage()
    {
        var screen = await AppProcess.RunAsync(_phone, null, "tap Registrieren");

        var register = screen.IndexOf("[RegisterPage]", StringComparison.Ordinal);
        var privacy = screen.IndexOf("[DatenschutzPage]", StringComparison.Ordinal);
        Assert.True(register >= 0, screen);
        Assert.True(privacy > register, screen);
    }
}
