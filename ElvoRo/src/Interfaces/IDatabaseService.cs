/*
 * Database lifecycle: PIN-based initialization, password change and deletion, with an optional
 * path defaulting to null.
 */
namespace ElvoRo.Interfaces;

public interface IDatabaseService
{
    Task DeleteDatabaseAsync();

    Task<bool> InitializeDatabaseAsync(string pin, string? dbPath = null);

    Task<bool> ChangeDatabasePasswordAsync(string oldPassword, string newPassword, string? dbPath = null);
}
