/*
 * Implements IResourcesWrapper by reading and writing entries in the resource dictionaries of the
 * current Application and the current Shell.
 */
using ElvoRo.Interfaces;
using Microsoft.Maui.Controls;

namespace ElvoRo.Utils;

public class ResourcesWrapper : IResourcesWrapper
{
    public object? GetApplicationProperty(string key)
    {
        return Application.Current!.Resources[key];
    }

    public object? GetShellProperty(string key)
    {
        return Shell.Current.Resources[key];
    }

    public void SetApplicationProperty(string key, object value)
    {
        Application.Current!.Resources[key] = value;
    }

    /// <summary>
    /// Does nothing when no Shell exists yet, so a value set before the shell is created is not
    /// kept.
    /// </summary>
    public void SetShellProperty(string key, object value)
    {
        if (Shell.Current is null)
        {
            return;
        }

        Shell.Current.Resources[key] = value;
    }
}
