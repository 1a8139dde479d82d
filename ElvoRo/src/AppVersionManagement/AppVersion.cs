/*
 * Numbered app versions, with zero as the value when none is known.
 */
namespace ElvoRo.AppVersionManagement;

public enum AppVersion
{
    Unknow = 0,
    V1 = 1,
    V2 = 2
}
