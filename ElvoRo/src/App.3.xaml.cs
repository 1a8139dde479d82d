/*
 * Runs the Mapster mapping setup once, from App's static constructor, before App is first
 * instantiated or its static members are used.
 */
using MapsterConfig = ElvoRo.Mapster.MapsterConfig;

namespace ElvoRo;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class App : Application
{
#pragma warning disable IDE1006 // Naming Styles
    static App()
    {
        MapsterConfig.Initialize();
    }
#pragma warning restore IDE1006 // Naming Styles

}
