/*
 * Parameterless or PIN-based login attempts, persisting and reading the save-PIN flag, plus
 * logout.
 */
namespace ElvoRo.Interfaces;

public interface ILoginService
{
    Task<bool> TryLoginAsync();

    Task TryLoginAsync(string pin, bool isSavePinChecked);

    Task PersistSavePinCheckedAsync(bool isSavePinChecked);

    Task<bool> GetSavePinCheckedAsync();

    void Logout();
}
