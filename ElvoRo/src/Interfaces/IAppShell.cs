/*
 * Lets view models ask the shell to refresh its welcome text.
 */
namespace ElvoRo.Interfaces;

public interface IAppShell
{
    Task RefreshWelcomeMessage();
}
