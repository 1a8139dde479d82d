// Stand-in for the Android platform: the phone's dialogs. MAUI hands alerts and action sheets to
// a platform subscription that the portable build never creates, so the phone takes the requests
// (Lib.Harmony) and keeps the open dialog until the user answers it.
using System.Reflection;
using HarmonyLib;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace Android.StandIn;

internal static class PhoneDialogs
{
    private static readonly object _lock = new();
    private static object? _open;

    public static void Install()
    {
        var harmony = new Harmony("elvoro.standin.dialogs");
        var manager = typeof(Window).Assembly.GetType("Microsoft.Maui.Controls.Platform.AlertManager")!;
        harmony.Patch(manager.GetMethod("RequestAlert", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
            prefix: new HarmonyMethod(typeof(PhoneDialogs).GetMethod(nameof(Alert), BindingFlags.Static | BindingFlags.NonPublic)));
        harmony.Patch(manager.GetMethod("RequestActionSheet", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
            prefix: new HarmonyMethod(typeof(PhoneDialogs).GetMethod(nameof(ActionSheet), BindingFlags.Static | BindingFlags.NonPublic)));
    }

    /// <summary>
    /// The open dialog as the screen shows it, or null.
    /// </summary>
    public static string? Describe()
    {
        lock (_lock)
        {
            return _open switch
            {
                AlertArguments a => $"--- {a.Title} ---\n{a.Message}\n" + string.Join(" ", new[] { a.Accept, a.Cancel }.Where(b => b != null).Select(b => $"[{b}]")) + "\n",
                ActionSheetArguments s => $"--- {s.Title} ---\n" + string.Join("\n", s.Buttons.Append(s.Destruction).Append(s.Cancel).Where(b => b != null).Select(b => $"[{b}]")) + "\n",
                _ => null,
            };
        }
    }

    /// <summary>
    /// Answers the open dialog with the button of that text; false when there is none.
    /// </summary>
    public static bool Answer(string button)
    {
        lock (_lock)
        {
            switch (_open)
            {
                case AlertArguments a when Same(a.Accept, button) || Same(a.Cancel, button):
                    _open = null;
                    a.SetResult(Same(a.Accept, button));
                    return true;
                case ActionSheetArguments s when s.Buttons.Append(s.Destruction).Append(s.Cancel).FirstOrDefault(b => Same(b, button)) is { } chosen:
                    _open = null;
                    s.SetResult(chosen);
                    return true;
                default:
                    return false;
            }
        }
    }

    private static bool Same(string? text, string wanted) => text != null && text.Trim().Equals(wanted.Trim(), StringComparison.OrdinalIgnoreCase);

    private static bool Alert(AlertArguments arguments)
    {
        lock (_lock) _open = arguments;
        return false;
    }

    private static bool ActionSheet(ActionSheetArguments arguments)
    {
        lock (_lock) _open = arguments;
        return false;
    }
}
