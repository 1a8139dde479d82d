using System.Reflection;
using ElvoRo.Resources;

namespace ElvoRo.Tests;

/// <summary>
/// The texts the pages show come from the embedded Labels resources.
/// </summary>
public class AppResourcesTests
{
    [Fact]
    public void EveryLabel_HasAGermanText()
    {
        var missing = typeof(Labels).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(string) && string.IsNullOrWhiteSpace((string)p.GetValue(null)))
            .Select(p => p.Name)
            .ToList();

        Assert.Empty(missing);
        Assert.Equal("Postfach", Labels.Postbox);
    }
}
