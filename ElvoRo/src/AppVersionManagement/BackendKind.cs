/*
 * Backend targets numbered from one, so zero, the default value, matches no member.
 */
namespace ElvoRo.AppVersionManagement;

public enum BackendKind
{
    Production = 1,
    TestingSlot = 2,
    DevSlot = 3
}
