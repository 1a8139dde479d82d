/*
 * Gets and sets untyped properties by key at application or shell level, allowing null values.
 */
namespace ElvoRo.Interfaces;

public interface IResourcesWrapper
{
    object? GetApplicationProperty(string key);

    void SetApplicationProperty(string key, object? value);

    object? GetShellProperty(string key);

    void SetShellProperty(string key, object? value);
}
