// Stand-in for the Android platform: the runtime permissions of the stand-in phone. MAUI's
// portable Permissions throw on a plain .NET runtime and offer no hook, so the phone patches its
// answer in (Lib.Harmony): camera, calendar and notifications are granted, everything else denied,
// and so is what the phone's user denies (ELVORO_DENIED_PERMISSIONS, e.g. "CalendarWrite").
using System.Reflection;
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;

namespace Android.StandIn;

internal static class PhonePermissions
{
    private static readonly Type[] _granted =
    [
        typeof(Permissions.Camera),
        typeof(Permissions.CalendarRead),
        typeof(Permissions.CalendarWrite),
        typeof(Permissions.PostNotifications),
    ];

    private static readonly string[] _denied = (Environment.GetEnvironmentVariable("ELVORO_DENIED_PERMISSIONS") ?? "")
        .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

    public static void Install()
    {
        var harmony = new Harmony("elvoro.standin.permissions");
        var answer = new HarmonyMethod(typeof(PhonePermissions).GetMethod(nameof(Answer), BindingFlags.Static | BindingFlags.NonPublic));
        var rationale = new HarmonyMethod(typeof(PhonePermissions).GetMethod(nameof(NoRationale), BindingFlags.Static | BindingFlags.NonPublic));
        var nothing = new HarmonyMethod(typeof(PhonePermissions).GetMethod(nameof(Nothing), BindingFlags.Static | BindingFlags.NonPublic));
        foreach (var type in typeof(Permissions).GetNestedTypes().Where(t => typeof(Permissions.BasePermission).IsAssignableFrom(t)))
        {
            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(m => !m.IsAbstract))
            {
                var prefix = method.Name switch
                {
                    nameof(Permissions.BasePermission.CheckStatusAsync) or nameof(Permissions.BasePermission.RequestAsync) => answer,
                    nameof(Permissions.BasePermission.ShouldShowRationale) => rationale,
                    nameof(Permissions.BasePermission.EnsureDeclared) => nothing,
                    _ => null,
                };
                if (prefix != null) harmony.Patch(method, prefix: prefix);
            }
        }
    }

    private static bool Answer(object __instance, ref Task<PermissionStatus> __result)
    {
        var granted = _granted.Any(t => t.IsInstanceOfType(__instance)) && !_denied.Contains(__instance.GetType().Name, StringComparer.OrdinalIgnoreCase);
        __result = Task.FromResult(granted ? PermissionStatus.Granted : PermissionStatus.Denied);
        return false;
    }

    private static bool NoRationale(ref bool __result)
    {
        __result = false;
        return false;
    }

    private static bool Nothing() => false;
}
