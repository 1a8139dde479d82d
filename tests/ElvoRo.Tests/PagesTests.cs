/*
 * Builds every page the app shell can reach and checks that each one gets a view model. It
 * collects both the registered route factories and the shell's menu content templates. All of them
 * are built on the UI thread of the booted app, and each failure is collected as text, so a single
 * assertion reports all broken pages together.
 */
using Android.StandIn;
using ElvoRo.Views;

namespace ElvoRo.Tests;

/// <summary>
/// Every page the shell can navigate to (its routes and menu entries) is built on the running app
/// (stand-in phone) with its view model: a missing resource or XAML error fails here rather than
/// on the phone.
/// </summary>
public class PagesTests
{
    [Fact]
    public void EveryPage_IsBuiltWithItsViewModel()
    {
        // ELVORO_DATA_DIR is pointed at a new temporary folder before Boot, so the app does not
        // start on data left by an earlier run.
        Environment.SetEnvironmentVariable("ELVORO_DATA_DIR", Directory.CreateTempSubdirectory("elvoro-pages").FullName);
        StandInDevice.Boot(typeof(App).Assembly, TextWriter.Null);

        var failures = StandInDevice.Ui.Invoke(() =>
        {
            var problems = new List<string>();
            var shell = new AppShell();
            // Routing keeps its registered route factories in a non-public static field, so
            // reflection is the only way to list them.
            var routes = (IDictionary<string, RouteFactory>)typeof(Routing)
                .GetField("s_routes", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)!.GetValue(null)!;
            // Each entry is paired with a deferred builder, so a page that throws only spoils its
            // own entry; shell items, their sections and the sections' contents are walked, and
            // contents without a template are skipped.
            var pages = routes.Select(r => (r.Key, Build: (Func<object>)(() => r.Value.GetOrCreate())))
                .Concat(shell.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).Where(c => c.ContentTemplate != null)
                    .Select(c => (Key: c.Route, Build: (Func<object>)(() => c.ContentTemplate.CreateContent()))));
            foreach (var (route, build) in pages)
            {
                try
                {
                    var page = (Page)build();
                    // Only pages deriving from BaseContentPage<> must have a binding context;
                    // other pages pass if they can be built at all.
                    if (IsBaseContentPage(page.GetType()) && page.BindingContext == null)
                    {
                        problems.Add($"{route}: no view model");
                    }
                }
                catch (Exception e)
                {
                    // The inner exception is used when there is one, so a wrapped error reports
                    // its own type and message.
                    problems.Add($"{route}: {(e.InnerException ?? e).GetType().Name}: {(e.InnerException ?? e).Message}");
                }
            }
            return problems;
        });

        Assert.Empty(failures);
    }

    private static bool IsBaseContentPage(Type type)
    {
        // Walks the whole base-type chain, because the generic base can sit several levels above
        // the page's own class.
        for (var t = type; t != null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(BaseContentPage<>)) return true;
        }
        return false;
    }
}
